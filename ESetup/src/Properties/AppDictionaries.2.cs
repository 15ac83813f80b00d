using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.ESetup.App.ExeModes;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.View.PopupViews;
using Selnevel.IJ.ESetup.View.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AppModel_Properties = Selnevel.IJ.ESetup.AppModel.Properties;

namespace Selnevel.IJ.ESetup.App.Properties
{
    /// <summary>
    /// ESetup アプリケーションが提供する独自リソース辞書クラスです。
    /// </summary>
    internal class AppDictionaries : View.Properties.IViewDictionaries,
        ViewModel.Properties.IViewModelDictionaries, AppModel.Properties.IAppModelDictionaries
    {
        #region ViewModelとUseCaseやRouteとの紐づけテーブルデータ

        /// <summary>
        /// 【※ ESetupの仕様に合わせて独自に変更】<br/>
        /// 具象ViewModelとその使用するユースケース、遷移先AH/AHなしChildPageとの紐づけテーブルデータ
        /// </summary>
        private static readonly IEnumerable<object[]> DataLinkedToViewModel = new List<object[]>()
        {
            // [ ユースケースはせぬっぷ初期段階以降で使用を想定しているもの ]
            //
            // 【Common / Mail転送抑止 / Mail転送抑止 の場合、アプリ全体＞その他で使用するため、ESPモダンUIでは宛先なしでウェルカムページに遷移する】
            new object[] { "1-1-1", typeof(WelcomeViewModel), new Type[] { typeof(ESetupMyPreparationUseCase) }, typeof(WelcomeRouteNavigator) },

            // 【Common / Product DAT DL / Product DAT DL の場合、画面上に表示するProgress Barのトップページ】
            new object[] { "1-2-1", typeof(CommonProductsDLViewModel), new Type[] {
                typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase) },
                typeof(CommonProductsDLRouteNavigator) },

            // 【Common / Product DAT DL / Download Canceling の場合、Popup＞(Product DAT DLプロセスの)キャンセル選択で遷移するページ】
            new object[] { "1-2-2", typeof(CommonProductsDLCancelingViewModel), new Type[] {
                typeof(ESetupOnlineProcessUseCase) },
                null },

            // 【Common / EULA確認 / EULA確認 の場合、ESDが未取得の場合はrejectAll表示、取得済みの場合はESD表示、アプリ全体＞その他＞EULAの場合は参照で表示】
            new object[] { "1-3-1", typeof(EulaViewModel), new Type[] { typeof(ESetupMyPreparationUseCase) }, typeof(EulaRouteNavigator) },

            // 【Common / Sending Info Details / Sending Info Details の場合、Sending Info Details】
            new object[] { "1-4-1", typeof(SendingInfoDetailsViewModel), new Type[] { typeof(ESetupMyPreparationUseCase) }, typeof(SendingInfoDetailsRouteNavigator) },
            
            // 【Common / For Korea only Sending Info Details / For Korea only Sending Info Details の場合、For Korea only Sending Info Details】
            new object[] { "1-4-6", typeof(SendingInfoDetailsForCNViewModel), new Type[] { typeof(ESetupMyPreparationUseCase) }, typeof(SendingInfoDetailsRouteNavigator) },

            // 【Common / ESP Install / ESP Install の場合、ESP Install】
            new object[] { "1-4-8", typeof(EspInstallViewModel), new Type[] { typeof(ESetupMyPreparationUseCase) }, typeof(EspInstallRouteNavigator) },
            
            // 【Common / Location Service Confirm / Location Service Confirm の場合、Location Service Confirm】
            new object[] { "1-5-3", typeof(CheckLocationServiceViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(CheckLocationServiceRouteNavigator) },

            // 【接続検索 / check power / check power の場合、接続検索checkpowerページ】
            new object[] { "2-1-1", typeof(CheckPowerSupplyViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(CheckPowerSupplyRouteNavigator) },

            // 【接続検索 / FW検索 / FW検索 の場合、周辺のプリンタ探しのページ (ワイヤレス・有線)】
            new object[] { "2-2-1", typeof(SearchFullPrinterViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchFullPrinterRouteNavigator) },

            // 【接続検索 / FW検索2 / FW検索2 の場合、接続先プリンタが見つかります】
            new object[] { "2-3-1", typeof(SearchFullPrinterSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchFullPrinterSuccessRouteNavigator) },

            // 【接続検索 / WL検索 / WL検索 の場合、周辺のプリンタ探しのページ (ワイヤレス)】
            new object[] { "2-2-2", typeof(SearchWirelessPrinterViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchWirelessPrinterRouteNavigator) },

            // 【接続検索 / WL検索2 / WL検索2 の場合、接続先プリンタが見つかります ワイヤレス】
            new object[] { "2-3-2", typeof(SearchWirelessPrinterSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchNetworkPrinterSuccessRouteNavigator) },

            // 【接続検索 / WL検索 / Target Printer Search の場合、Connection Printer Search：ワイヤレス／有線 SSID選択後のWL接続待ちページ】
            new object[] { "2-2-4", typeof(SearchTargetWirelessPrinterViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchTargetWirelessPrinterRouteNavigator) },

            // 【接続検索 / WL検索 / Target Printer Search2 の場合、Connection Printer Search Success：ワイヤレス／有線 SSID選択後のWL接続待ちページ】
            new object[] { "2-3-11", typeof(SearchTargetWirelessPrinterSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },

            // 【接続検索 / 有線検索 / 有線検索 の場合、周辺のプリンタ探しのページ (有線)】
            new object[] { "2-2-3", typeof(SearchWiredPrinterViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchWiredPrinterRouteNavigator) },

            // 【接続検索 / 有線検索2 / 有線検索2 の場合、接続先プリンタが見つかります:有線】
            new object[] { "2-3-3", typeof(SearchWiredPrinterSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchNetworkPrinterSuccessRouteNavigator) },

            // 【接続検索 / 有線検索 / Target Printer Search の場合、Connection Printer Search：ワイヤレス／有線 SSID選択後のWL接続待ちページ】
            new object[] { "2-2-5", typeof(SearchTargetWiredPrinterViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchTargetWiredPrinterRouteNavigator) },

            // 【接続検索 / 有線検索 / Target Printer Search2 の場合、Connection Printer Search Success：ワイヤレス／有線 SSID選択後のWL接続待ちページ】
            new object[] { "2-3-12", typeof(SearchTargetWiredPrinterSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },

            // 【接続検索 / TRL誘導 / TRL誘導 の場合、プリンタが見つかりませんページ】
            new object[] { "2-3-5", typeof(InductionToTRLViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(InductionToTRLRouteNavigator) },

            // 【接続検索 / TRL誘導 / WL プリンタが見つかりませんページ の場合、プリンタが見つかりませんページ】
            new object[] { "2-4-1", typeof(SearchWirelessPrinterFailViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(InductionToTRLRouteNavigator) },

            // 【接続検索 / TRL誘導 / WIRED プリンタが見つかりませんページ の場合、プリンタが見つかりませんページ】
            new object[] { "2-4-2", typeof(SearchWiredPrinterFailViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(InductionToTRLRouteNavigator) },

            // 【接続検索 / プリンタ情報ダウンロード / Product DAT DL after CLS Induction cancel disabled Version の場合、(Product DAT DL after CLS Induction(継続する))プロセスのProgress Bar】
            new object[] { "2-5-6", typeof(PrinterInfoDLAfterCLSInductionNoContinueViewModel), new Type[] {
                typeof(ESetupOnlineProcessUseCase),
                typeof(ESetupConnectionUseCase) },
                typeof(PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator) },

            // 【接続検索 / プリンタ情報ダウンロード / Product DAT DL after CLS Induction の場合、(Product DAT DL after CLS Induction)プロセスのProgress Bar】
            new object[] { "2-5-6", typeof(PrinterInfoDLAfterCLSInductionViewModel), new Type[] {
                typeof(ESetupOnlineProcessUseCase),
                typeof(ESetupConnectionUseCase) },
                typeof(PrinterInfoDLAfterCLSInductionRouteNavigator) },

            // 【接続検索 / プリンタ情報ダウンロード / プリンタ情報ダウンロード の場合、(Unique Product DAT DL)プロセスのProgress Bar】
            new object[] { "2-5-5", typeof(PrinterInfoDLViewModel), new Type[] {
                typeof(ESetupOnlineProcessUseCase),
                typeof(ESetupConnectionUseCase) },
                typeof(PrinterInfoDLRouteNavigator) },

            // 【接続検索 / インターフェース選択 / インターフェース選択(個別機種) の場合、接続するプリンタの選択Aの複数IFページ】
            new object[] { "2-5-1", typeof(SelectIFForUniqueProductsViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SelectIFForUniqueProductsRouteNavigator) },

            // 【接続検索 / インターフェース選択 / インターフェース選択(ワイヤレス) の場合、接続するプリンタの選択C】
            new object[] { "2-5-3", typeof(SelectIFForWirelessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SelectIFForWirelessRouteNavigator) },

            // 【接続検索 / インターフェース選択 / インターフェース選択(共通機種) の場合、接続するプリンタの選択Bの複数IFページ】
            new object[] { "2-5-2", typeof(SelectIFForCommonProductsViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SelectIFForCommonProductsRouteNavigator) },
            
            // 【Common / Location Service Confirm / インターフェース選択 の場合、Location Service Confirm】
            new object[] { "2-5-12", typeof(InductionLocationServiceViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(InductionLocationServiceRouteNavigator) },

            // 【接続検索 / USB待機 / USB待機 の場合、接続するプリンタの選択のUSB待機】
            new object[] { "2-6-1", typeof(WaitConnectUSBViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(WaitConnectUSBRouteNavigator) },

            // 【接続検索 / 接続成功1 の場合、有線接続できました(アプリ標準)】
            new object[] { "2-6-2", typeof(DetectUSBDeviceViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },

            // 【接続検索 / CLS接続 / 総法 の場合、本体の設定】
            new object[] { "2-7-1", typeof(CLSConnectionViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(CLSConnectionRouteNavigator) },

            // 【接続検索 / CLS送信 / 総法 の場合、CLS送信】
            new object[] { "2-7-5", typeof(CLSSendSettingsViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(CLSSendSettingsRouteNavigator) },

            // 【接続検索 / CLS終了後プリンタ検索 / 総法 の場合、本体へ印刷設定情報を送信しました】
            new object[] { "2-7-6", typeof(SearchPrinterAfterCLSViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchPrinterAfterCLSRouteNavigator) },
            
            // 【接続検索 / CLS接続解除 / CLS接続解除 】
            new object[] { "2-7-7", typeof(CLSDisconnectViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(CLSDisconnectRouteNavigator) },
            
            // 【接続検索 / CLS接続成功 / CLS接続成功 の場合、本体と接続された】
            new object[] { "2-7-8", typeof(CLSConnectionSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },
            
            // 【Common / CLS失敗画面 / CLS連携失敗 の場合、CLS失敗画面】
            new object[] { "2-7-9", typeof(CLSFailViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(CLSFailRouteNavigator) },

            // 【接続検索 / キープッシュインストラクション / Background検索用 の場合、キープッシュインストラクション】
            new object[] { "2-8-2", typeof(WCKeyPushInstructionViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchCLSBackgroundRouteNavigator) },

            // 【接続検索 / CLS起動Webプラグイン / Background検索用の場合、Webプラグイン直接起動ページ　URL取得タイムアウト】
            new object[] { "2-8-3", typeof(WebTRLCLSViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchCLSBackgroundRouteNavigator) },

            // 【接続検索 / 有線WebTRL振替自動 / Auto WebTRL Wired：WebTrlManualPage】
            new object[] { "2-8-4", typeof(WebTRLManualViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(WebTRLManualRouteNavigator) },
            
            // 【接続検索 / 有線WebTRL振替手動 / Manual WebTRL Wired】
            new object[] { "2-8-5", typeof(WebTRLManualWithBackButtonViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(WebTRLManualRouteNavigator) },
            
            // 【接続検索 / 有線WebTRL起動 / Fallback Wired の場合、Wired Fallback ページ(WebTRL使用)】
            new object[] { "2-8-6", typeof(WebTRLWiredViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(WebTRLWiredRouteNavigator) },

            // 【接続検索 / CLS認証済みチェック / CLS認証済みチェック の場合、WC鍵チェック(WC鍵のCA認証済みチェック)】
            new object[] { "2-8-7", typeof(WCKeyCheckViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(WCKeyCheckRouteNavigator) },

            // 【接続検索 / IP検索 / A inputIPaddress ページ の場合、AinputIPaddress ページ】
            new object[] { "2-9-1", typeof(InputIPAddressViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(InputIPAddressRouteNavigator) },

            // 【接続検索 / IP検索 / IP検索ページ の場合、IP検索ページ】
            new object[] { "2-9-2", typeof(SearchPrinterWithIPAddressViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchPrinterWithIPAddressRouteNavigator) },

            // 【接続検索 / IP検索 / Finish/Done （ワイヤレス・有線番兵）の場合、Finish / Doneページ（ワイヤレス・FWのIPアドレスで検索した場合／有線・FWのIPアドレスで検索した場合）】
            new object[] { "2-9-5", typeof(SearchPrinterWithIPAddressSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },

            // 【インストール / 接続検査中！(ネットワークプリンター) の場合、接続検査中！(ネットワークプリンター)】
            new object[] { "2-10-1", typeof(ConnectionCheckForNWPrinterViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(ConnectionCheckForNWPrinterRouteNavigator) },

            // 【インストール / 接続検査中！(USB) の場合、接続検査中！(USB)】
            new object[] { "2-10-2", typeof(ConnectionCheckForUSBPrinterViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(SearchSelectedUSBPrinterRouteNavigator) },

            // 【インストール / インストール完了！(ネットワークプリンター) の場合、インストール完了！(ネットワークプリンター)】
            new object[] { "2-10-3", typeof(ConnectionCheckForNWPrinterSuccessViewModel), new Type[] { typeof(ESetupConnectionUseCase) }, typeof(ConnectionSuccessRouteNavigator) },
            
            

            // [ その他のユースケーステストで使用しているもの ]

            // 【Product DAT DL / 個別機種プロダクトDATダウンロードページ の場合、個別機種プロダクトDATダウンロードページ】
            new object[] { "3-1-1", typeof(UniqueProductsDLViewModel), new Type[] { typeof(ESetupOnlineProcessUseCase) }, typeof(UniqueProductsDLRouteNavigator) },

            // 【Product DAT DL / 個別機種プロダクトDATダウンロードページ(キャンセル中) の場合、個別機種プロダクトDATダウンロードページ(キャンセル中)】
            new object[] { "3-1-2", typeof(UniqueProductsDLCancelingViewModel), new Type[] { typeof(ESetupOnlineProcessUseCase) }, null },

            // 【PDLを選択してください / PDLを選択してくださいページ の場合、PDLを選択してください】
            new object[] { "3-1-5", typeof(SelectPdlViewModel), new Type[] { typeof(ESetupDriverSetupUseCase) }, typeof(SelectPdlRouteNavigator) },

            // 【ドライバインストールページ / ドライバインストールページ の場合、ドライバインストールページ】
            new object[] { "3-2-1", typeof(DriverInstallViewModel), new Type[] { typeof(ESetupDriverSetupUseCase) }, typeof(DriverInstallRouteNavigator) },

            // 【Queue Creating / Queue Creating の場合、Queue Creating】
            new object[] { "3-3-2", typeof(QueueCreatingViewModel), new Type[] { typeof(ESetupDriverSetupUseCase), typeof(ESetupAddonPreparationUseCase) }, typeof(QueueCreatingRouteNavigator) },

            
            // 【Setup Complete / Setup Complete の場合、Setup Complete】
            new object[] { "3-7-1", typeof(SetupCompleteViewModel), new Type[] { typeof(ESetupDriverSetupUseCase), typeof(ESetupAddonPreparationUseCase) }, typeof(SetupCompleteRouteNavigator) },

            // 【戻る処理（Connection部分）(有線) / Finish / Done の場合、Finish / Donepageのワイヤレス用ページ】
            new object[] { "3-8-1", typeof(FinishForNWViewModel), new Type[] { typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase)}, typeof(FinishRouteNavigator) },

            // 【戻る処理（Connection部分）(有線) / Finish / Done の場合、Finish / Donepageの有線用ページ】
            new object[] { "3-8-2", typeof(FinishForUSBViewModel), new Type[] { typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase)}, typeof(FinishRouteNavigator) },
            
            // 【戻る処理（Connection部分）(有線) / PCを再起動してください / PCを再起動してください の場合、PCを再起動してください(Wired用)】
            new object[] { "3-8-3", typeof(FinishRebootPCForNWViewModel), new Type[] { typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase)}, typeof(FinishRebootPCRouteNavigator) },

            // 【戻る処理（Connection部分）(有線) / PCを再起動してください / PCを再起動してください の場合、PCを再起動してください(Wired用)】
            new object[] { "3-8-4", typeof(FinishRebootPCForUSBViewModel), new Type[] { typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase)}, typeof(FinishRebootPCRouteNavigator) },
        };

        /// <summary>
        /// 具象ViewModelが使用するユースケースを提供するディクショナリデータ
        /// <para>
        /// ※ アプリケーションの初期化時にユースケースに設定される。
        /// </para>
        /// </summary>
        internal static IReadOnlyDictionary<Type, IEnumerable<Type>> ViewModelESetupUseCaseTypeDictionary
            => DataLinkedToViewModel.ToDictionary(x => x[1] as Type, x => x[2] as IEnumerable<Type>);

        /// <summary>
        /// 具象ViewModelに対応するナビゲータを提供するディクショナリデータ
        /// <para>
        /// ※ アプリケーションの初期化時にナビゲータに設定される。
        /// </para>
        /// </summary>
        internal static IReadOnlyDictionary<Type, Type> ViewModelRouteNavigatorTypeDictionary
            => DataLinkedToViewModel.ToDictionary(x => x[1] as Type, x => x[3] as Type);

        /// <summary>
        /// ViewModelのクラス名と画面IDを紐づけたディクショナリデータ
        /// </summary>
        internal static IReadOnlyDictionary<string, string> ViewModelNameScreenIdDictionary
            => DataLinkedToViewModel.ToDictionary(x => (x[1] as Type)?.Name, x => x[0]?.ToString());

        #endregion

        #region Popup、MessageBoxページクラスと使用する列挙型との紐づけテーブルデータ

        /// <summary>
        /// Popup種別に該当するPopupページクラスの型を提供するためのディクショナリデータ
        /// </summary>
        public IReadOnlyDictionary<PopupType, Type> PopupTypeDictionary
            => DataLinkedToPopup.Where(x => x[1]?.GetType() == typeof(PopupType))
                .ToDictionary(x => (PopupType)x[1], x => x[2] as Type);
        
        /// <summary>
        /// 【※ ESetupの仕様に合わせて独自に変更】<br/>
        /// Popup固有の値と、Popupページクラスの型、利用ユースケースの型とを紐づけたテーブルデータ
        /// </summary>
        private static readonly IEnumerable<object[]> DataLinkedToPopup = new List<object[]>()
        {
            // [ 回線FA有無に応じたスモークコメント(スモークコメント)ダイアログ ]
            new object[] { string.Empty, PopupType.Processing, typeof(ProcessingPopupView) },

            // 【Common / Mail転送抑止同意 / Mail転送抑止同意 の場合、CommonEula Mail転送抑止同意ダイアログ】
            new object[] { "1-3-3", PopupType.CommonEULA, typeof(CommonEULAPopupView) },

            // 【CLS接続確認 / clsconfirmconnect_v1 の場合】
            new object[] { "2-3-4", PopupType.CLSConfirmConnectV1, typeof(CLSConfirmConnectPopupView) },

            // 【CLS接続確認2 / clsconfirmconnect_v2 の場合】
            new object[] { "2-3-13", PopupType.CLSConfirmConnectV2, typeof(CLSConfirmConnectPopupView) },

            // 【CLS名入力 / clsconfirmconnect_v1pp の場合】
            new object[] { "2-3-7", PopupType.CLSConfirmPrinterName, typeof(CLSConfirmPrinterNamePopupView) },

            // 【ネットワーク無効の可能性 / interrupt_nic の場合】
            new object[] { "2-5-4", PopupType.NicDiable, typeof(NicDiablePopupView) },

            // 【有線ケーブル挿入NG / connectionfail の場合、ネットワーク未接続（適用対象は有線のみ）】
            new object[] { "2-10-4", PopupType.ConnectionFail, typeof(ConnectionFailPopupView) },
            
            // 【本体とiPhoneで別のwifi / ssidselect_ap の場合】
            new object[] { "2-7-2", PopupType.SelectSsidApSearch, typeof(SelectSsidApSearchPopupView) },
            
            // 【5GHZでネット接続 / ssidselect_5GHz の場合】
            new object[] { "2-7-2", PopupType.SelectSsid5GHz, typeof(SelectSsid5GHzPopupView) },
            
            // 【WIFIディスコネ / ssidselect_notconnected の場合】
            new object[] { "2-7-2", PopupType.SelectSsidNotConnected, typeof(SelectSsidNotConnectedPopupView) },

            // 【IPアドレス検索失敗ダイアログ / ipsearchfailure の場合】
            new object[] { "2-9-3", PopupType.IPSearchFail, typeof(IPSearchFailPopupView) },

            // 【不正なIPアドレス検索失敗ダイアログ / ipsearchfailure_unsupportdevice の場合】
            new object[] { "2-9-4", PopupType.IPSearchFailUnsupport, typeof(IPSearchFailUnsupportPopupView) },

            // 【Product DAT DLエラー / プロダクトダウンロードエラー(行イベント用) の場合、Product DATダウンロードエラー（公通でソフトダウンロードエラーページ）】
            new object[] { "1-2-4", PopupType.DownloadErrorForAddon, typeof(DownloadErrorPopupView) },

            // 【DriverエラーDAT DL / プロダクトダウンロードエラー(driver用) の場合、Product DATダウンロードエラー】
            new object[] { "3-1-4", PopupType.DownloadErrorForDriver, typeof(DownloadErrorPopupView) },

            // 【Product DATエラー / 個別機種プロダクトDATダウンロードエラーポップアップ の場合、個別機種プロダクトDATダウンロードエラーポップアップ】
            new object[] { "2-5-7", PopupType.DownloadErrorForUnique, typeof(DownloadErrorPopupView) },
            
            // 【Product DATキャンセル / ドライバダウンロードキャンセル の場合、Product DATダウンロードキャンセル（公通でソフトダウンロードキャンセル）】
            new object[] { "1-2-3", PopupType.DownloadCancelForAddon, typeof(DownloadCancelPopupView) },

            // 【Product DATキャンセル / プロダクトダウンロードキャンセル(driver用) の場合、Product DATダウンロードキャンセル】
            new object[] { "3-1-3", PopupType.DownloadCancelForDriver, typeof(DownloadCancelPopupView) },

            // 【Driverエラー( ~ 未インストール) / 進捗状況ウィンドウ(エラー) の場合、ドライバーインストールエラー(driver用)、 “Oxxxx.の処理をやり直してください” で進捗状況ウィンドウ（独自）】
            new object[] { "3-2-2", PopupType.DriverInstallError, typeof(DriverInstallErrorPopupView) },

            // 【モデル / connectiontype_nw の場合】
            new object[] { "2-3-10", PopupType.WiredConfirmConnectMethod, typeof(WiredConfirmConnectMethodPopupView)},
            
            // 【モデル / connectiontype_usb の場合】
            new object[] { "2-3-9", PopupType.USBConfirmConnectMethod, typeof(USBConfirmConnectMethodPopupView)},

            // 【モデル / connectiontype_wl の場合】
            new object[] { "2-3-8", PopupType.WirelessConfirmConnectMethod, typeof(WirelessConfirmConnectMethodPopupView)},

            // 【有線・USB / composite_exists の場合、複合機が複数すでに存在する時】
            new object[] { "2-10-5", PopupType.CompositeExists, typeof(CompositeExistsPopupView) },

            // 【IP検索 / ipsearch_composite_exists の場合、IP検索で複合機が複数既にインストールされている】
            new object[] { "2-10-6", PopupType.IPSearchCompositeExists, typeof(IPSearchCompositeExistsPopupView) },
        };

        /// <summary>
        /// Popup固有の値と画面IDを紐づけたディクショナリデータ
        /// </summary>
        internal static IReadOnlyDictionary<object, string> PopupScreenIdDictionary
            => DataLinkedToPopup.ToDictionary(x => x[1], x => x[0]?.ToString());

        /// <summary>
        /// MessageBox種別に該当する情報を保持したIMessageBoxInfo実装クラスを提供するためのディクショナリデータ
        /// </summary>
        public IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary
            => DataLinkedToMessageBox.Where(x => x[1]?.GetType() == typeof(MessageBoxType))
                .ToDictionary(x => (MessageBoxType)x[1], x => x[2] as IMessageBoxInfo);

        /// <summary>
        /// 【※ ESetupの仕様に合わせて独自に変更】<br/>
        /// MessageBox固有の値と、テキスト、タイトル、ボタン、アイコン情報とを紐づけたテーブルデータ
        /// </summary>
        private static readonly IEnumerable<object[]> DataLinkedToMessageBox = new List<object[]>()
        {
            // 【WL選択ページでキャンセル / ssidselect_cancel の場合】
            new object[] { "2-11-1", MessageBoxType.SelectSsidCancelCheck,
                new MessageBoxInfo<Resources>(
                    nameof(Resources.MSID_MSG_111),
                    nameof(Resources.MSID_MYAPPNAME),
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.None
                    ) },

            // 【財務キャンセル / 入れてくないcancel の場合】
            new object[] { "2-3-6", MessageBoxType.RemoveCLSMailCheck,
                new MessageBoxInfo<Resources>(
                    nameof(Resources.MSID_MSG_031),
                    nameof(Resources.MSID_MYAPPNAME),
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.None
                    ) },

            // 【CLSUSB巻き戻し / clsfailuper の場合】
            new object[] { "2-6-3", MessageBoxType.CLSFailPerCheck,
                new MessageBoxInfo<Resources>(
                    nameof(Resources.MSID_MSG_046),
                    nameof(Resources.MSID_MYAPPNAME),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.None
                    ) },

            // 【リスタート / プリンタ情報ダウンロード中(リスタート) の場合】
            new object[] { "3-7-2", MessageBoxType.ProductDLRestartErrorCheck,
                new MessageBoxInfo<Resources>(
                    nameof(Resources.MSID_MSG_101),
                    nameof(Resources.MSID_MYAPPNAME),
                    MessageBoxButton.OK,
                    MessageBoxImage.None
                    ) },

            // 【busyエラー / モデル (Busy Error) の場合】
            new object[] { "1-3-2", MessageBoxType.CommonEULABusyErrorCheck,
                new MessageBoxInfo<Resources>(
                    nameof(Resources.MSID_MSG_019),
                    nameof(Resources.MSID_MYAPPNAME),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.None
                    ) },

            // 【配信情報詳細画面キャンセル起動 / eslegal_cancel の場合、Legalキャンセルダイアログ】
            new object[] { "1-4-5", MessageBoxType.KoreaForConnectionErrorCheck,
                new MessageBoxInfo<Resources>(
                    nameof(Resources.MSID_LEGAL_018),
                    nameof(Resources.MSID_MYAPPNAME),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.None
                    ) },
            
        };

        /// <summary>
        /// MessageBox固有の値と画面IDを紐づけたディクショナリデータ
        /// </summary>
        internal static IReadOnlyDictionary<object, string> MessageBoxScreenIdDictionary
            => DataLinkedToMessageBox.ToDictionary(x => x[1], x => x[0]?.ToString());

        #endregion

        #region URL指定が必要なPopup内要素とそれに対応する各国語URLの紐づけテーブルデータ

        /// <summary>
        /// ユニークなキー名と、各言語ごとのURL文字列の辞書データ
        /// </summary>
        public IReadOnlyDictionary<string, Dictionary<string, string>> UrlDictionary { get; }
            = new Dictionary<string, Dictionary<string, string>>
            {
                { "CheckPowerSupplyViewModel", CheckPowerSupplyViewModelUrlDictionary },
                { "SearchFullPrinterSuccessViewModel", SearchFullPrinterSuccessViewModelUrlDictionary },
                { "SearchWirelessPrinterSuccessViewModel", SearchWirelessPrinterSuccessViewModelUrlDictionary },
                { "SearchWiredPrinterSuccessViewModel", SearchWiredPrinterSuccessViewModelUrlDictionary },
                { "InductionToTRLViewModel", InductionToTRLViewModelUrlDictionary },
                { "NetworkTroubleShootGuide", NetworkTroubleShootGuideUrlDictionary },
                { "WirelessConfirmConnectMethodSetup", WirelessConfirmConnectMethodSetupUrlDictionary },
                { "USBConfirmConnectMethodSetup", USBConfirmConnectMethodSetupUrlDictionary },
                { "WiredConfirmConnectMethodSetup", WiredConfirmConnectMethodSetupUrlDictionary },
                { "SearchWirelessPrinterFailViewModel", SearchWirelessPrinterFailViewModelUrlDictionary },
                { "SearchWiredPrinterFailViewModel", SearchWiredPrinterFailViewModelUrlDictionary },
                { "SelectIFForUniqueProductsViewModel", SelectIFForUniqueProductsViewModelUrlDictionary },
                { "SelectIFForCommonProductsViewModel", SelectIFForCommonProductsViewModelUrlDictionary },
                { "SelectIFForWirelessViewModel", SelectIFForWirelessViewModelUrlDictionary },
                { "WaitConnectUSBViewModel", WaitConnectUSBViewModelUrlDictionary },
                { "RecommendOpenUSBWebManual", RecommendOpenUSBWebManualUrlDictionary },
                { "WebTRLManualWithBackButtonViewModel", WebTRLManualWithBackButtonViewModelUrlDictionary },
                { "WebTRLWiredViewModel", WebTRLWiredViewModelUrlDictionary },
                { "InputIPAddressViewModel", InputIPAddressViewModelUrlDictionary },
                { "SearchWithIPFail", SearchWithIPFailUrlDictionary },
                { "SearchWithIPFail_UnsupportDevice", SearchWithIPFail_UnsupportDeviceUrlDictionary },
                { "WebTRLCLSViewModel", WebTRLCLSViewModelUrlDictionary },
                { "WebTRLManualViewModel", WebTRLManualViewModelUrlDictionary },
                { "ClSConfirmConnectMethodSetup", ClSConfirmConnectMethodSetupUrlDictionary },
                { "ClSConfirmConnectContinueSetup", ClSConfirmConnectContinueSetupUrlDictionary },
            };

        /// <summary>
        /// 【当該画面のキービジュアル（丸の中にキープッシュアイコンがあるイメージ）タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ プリンタ無線LAN設定 - 状態 - LAN情報 - Wi-Fi ダイレクト
        /// </para>
        /// テーブルデータキー：CheckPowerSupplyViewModel
        /// <para>
        /// ■ 電源確認プロセス
        /// </para>
        /// </summary>
        public static Dictionary<string, string> CheckPowerSupplyViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "5WxDV5to" },
            { "en-US",  "E6ad7xOp" },
            { "fr-FR",  "uHVeiKez" },
            { "it-IT",  "S6dHppmj" },
            { "de-DE",  "2SDEaD48" },
            { "es-ES",  "ILZ1iNXm" },
            { "zh-CN",  "ICPvpgkm" },
            { "ko-KR",  "xClE6FAA" },
            { "zh-TW",  "gaSxV6lz" },
            { "ru-RU",  "Xc0pC3tO" },
            { "pl-PL",  "2W54si6S" },
            { "nl-NL",  "aYL3s355" },
            { "nb-NO",  "Uh5wZydT" },
            { "sv-SE",  "JHl5Ummx" },
            { "da-DK",  "iqB1BVav" },
            { "fi-FI",  "2W9IebNY" },
            { "cs-CZ",  "QpS371Fr" },
            { "hu-HU",  "ZmO3xAf6" },
            { "pt-BR",  "eYRaLLAq" },
            { "tr-TR",  "jDHcdO3O" },
            { "ar-SA",  "G2putBPq" },
            { "th-TH",  "BpeRul06" },
            { "ms-MY",  "2roYq1AP" },
            { "eu-ES",  "maRtXm6f" },
            { "vi-VN",  "eoCoxLyj" },
            { "ca-ES",  "UKQz88fs" },
            { "sk-SK",  "9yzbQrGn" },
            { "uk-UA",  "NEz7LlKn" },
            { "he-IL",  "Ml5Mdx7i" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ プリンター本体 - 無線LAN設定 - Wi-Fi Protected Setupが見つかりました
        /// </para>
        /// テーブルデータキー：SearchFullPrinterSuccessViewModel
        /// <para>
        /// ■ 周辺のプリンタ探しのページ　1 (FW①) でプリンタが見つかった場合、接続先プリンタが見つかりますページ
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SearchFullPrinterSuccessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "SxcWVg4G" },
            { "en-US",  "jkUTsQc7" },
            { "fr-FR",  "x8e8xRqK" },
            { "it-IT",  "E1cZOxWd" },
            { "de-DE",  "l7qGdjYy" },
            { "es-ES",  "OVARtLNf" },
            { "zh-CN",  "1iOgmb4G" },
            { "ko-KR",  "7zNEAKbX" },
            { "zh-TW",  "hMXqTa8R" },
            { "ru-RU",  "g9sldlNg" },
            { "pl-PL",  "apu1hFwl" },
            { "nl-NL",  "vfPhTHbz" },
            { "nb-NO",  "kr2JkHay" },
            { "sv-SE",  "1KYNw33r" },
            { "da-DK",  "WBVN4cOg" },
            { "fi-FI",  "PrxjizF2" },
            { "cs-CZ",  "FmtKXy7Z" },
            { "hu-HU",  "2T94dvgD" },
            { "pt-BR",  "VSeVZbM9" },
            { "tr-TR",  "Lr68aBES" },
            { "ar-SA",  "GJZZESBG" },
            { "th-TH",  "ZfZIhkNq" },
            { "ms-MY",  "uCO4dZY5" },
            { "eu-ES",  "v9xJ2Ysq" },
            { "vi-VN",  "Y9g0RpvF" },
            { "ca-ES",  "xfO3UNOV" },
            { "sk-SK",  "KrBw6ObF" },
            { "uk-UA",  "RX0nJvGc" },
            { "he-IL",  "M4A7YQsI" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ プリンター本体WPS画面の見方 - 「WPSが完了しました」が表示された場合
        /// </para>
        /// テーブルデータキー：SearchWirelessPrinterSuccessViewModel
        /// <para>
        /// ■ 周辺のプリンタ探しのページ1(FW②) でプリンタが見つかった場合、接続先プリンタが見つかりますページ
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SearchWirelessPrinterSuccessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "uo5CMDw6" },
            { "en-US",  "2qGUKuK0" },
            { "fr-FR",  "uY4c4pWv" },
            { "it-IT",  "bGfPPqp1" },
            { "de-DE",  "oSKftvVK" },
            { "es-ES",  "s60icwaB" },
            { "zh-CN",  "N3SQLbMJ" },
            { "ko-KR",  "b7NFkCF4" },
            { "zh-TW",  "PO6GX4KU" },
            { "ru-RU",  "V7xGKuI0" },
            { "pl-PL",  "HRaebTOD" },
            { "nl-NL",  "wyV7Zw9K" },
            { "nb-NO",  "DX8tfy6k" },
            { "sv-SE",  "O2EJhgQ8" },
            { "da-DK",  "9JPvWobj" },
            { "fi-FI",  "rZio3NkR" },
            { "cs-CZ",  "zdFbhMxZ" },
            { "hu-HU",  "D991u8gp" },
            { "pt-BR",  "qXbR4roW" },
            { "tr-TR",  "3IFaG5Q9" },
            { "ar-SA",  "GqOfRlng" },
            { "th-TH",  "UDmnzoqL" },
            { "ms-MY",  "6TPmGQn3" },
            { "eu-ES",  "dfUCWeH9" },
            { "vi-VN",  "A6SDEYRr" },
            { "ca-ES",  "H1m4waUy" },
            { "sk-SK",  "0b6L9xqA" },
            { "uk-UA",  "pDwK987l" },
            { "he-IL",  "FF05Ej4h" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ プリンター本体有線LAN状態確認方法
        /// </para>
        /// テーブルデータキー：SearchWiredPrinterSuccessViewModel
        /// <para>
        /// ■ 周辺のプリンタ探しのページ　2 (FW③) でプリンタが見つかった場合、接続先プリンタが見つかりますページ
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SearchWiredPrinterSuccessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "6FsbufSt" },
            { "en-US",  "DSuGf1Hk" },
            { "fr-FR",  "XUbb26xH" },
            { "it-IT",  "ZSPpBqwj" },
            { "de-DE",  "pQrXOFJM" },
            { "es-ES",  "i9u287BD" },
            { "zh-CN",  "hpjjoMGY" },
            { "ko-KR",  "oPPaGBti" },
            { "zh-TW",  "iW0uYjae" },
            { "ru-RU",  "3iNZFsmb" },
            { "pl-PL",  "gLZOXAxg" },
            { "nl-NL",  "Qqq8DGwy" },
            { "nb-NO",  "6Exkq5Pt" },
            { "sv-SE",  "0zOVJNdC" },
            { "da-DK",  "wU6783gl" },
            { "fi-FI",  "zAi0L7zZ" },
            { "cs-CZ",  "frjHwQbT" },
            { "hu-HU",  "PJVLrsHY" },
            { "pt-BR",  "Sw0BV8Vf" },
            { "tr-TR",  "NI4ccAtf" },
            { "ar-SA",  "kv1TpWdP" },
            { "th-TH",  "Yp9X0xhq" },
            { "ms-MY",  "DaQUZ6QO" },
            { "eu-ES",  "XaT7uKTh" },
            { "vi-VN",  "F5uqhZDS" },
            { "ca-ES",  "v6SsilHA" },
            { "sk-SK",  "dNMUHbWg" },
            { "uk-UA",  "6NvK2w1G" },
            { "he-IL",  "0RDsjCdI" },
        };

        /// <summary>
        /// 【当該画面のキービジュアル（画面中に丸の中にヘルプアイコンがあるイメージ）タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ LED説明WEBページ
        /// </para>
        /// テーブルデータキー：InductionToTRLViewModel
        /// <para>
        /// ■ TRL誘導 - 画面上部の表示参照方法へをタッチ
        /// </para>
        /// </summary>
        public static Dictionary<string, string> InductionToTRLViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "KRC3I7Zx" },
            { "en-US",  "5RaYvOCQ" },
            { "fr-FR",  "TtgLLQrR" },
            { "it-IT",  "7GzdQlGv" },
            { "de-DE",  "zLeVrnvp" },
            { "es-ES",  "CtQufzZ6" },
            { "zh-CN",  "HlwWZLnC" },
            { "ko-KR",  "fa1FsdQQ" },
            { "zh-TW",  "xBr56hsL" },
            { "ru-RU",  "2YxPvyQQ" },
            { "pl-PL",  "ilH3SskV" },
            { "nl-NL",  "jcpbWYC6" },
            { "nb-NO",  "2hnhUP6G" },
            { "sv-SE",  "gxPYuq0r" },
            { "da-DK",  "qfQycSxa" },
            { "fi-FI",  "xvhenDi8" },
            { "cs-CZ",  "azt9AqRh" },
            { "hu-HU",  "hMFmIrTt" },
            { "pt-BR",  "fGavtRxb" },
            { "tr-TR",  "MGVXTZBb" },
            { "ar-SA",  "YjnUhlDp" },
            { "th-TH",  "RtaAhEHf" },
            { "ms-MY",  "qJfivNhv" },
            { "eu-ES",  "5Tv5YiEB" },
            { "vi-VN",  "J5zTbdKS" },
            { "ca-ES",  "0eLwSADN" },
            { "sk-SK",  "unJoevWk" },
            { "uk-UA",  "rRBpQTGC" },
            { "he-IL",  "qAZet0wC" },
        };

        /// <summary>
        /// 【”ネットワークの接続問題改善ガイド”タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ ネットワークのトラブルシューティングガイド
        /// </para>
        /// テーブルデータキー：NetworkTroubleShootGuide
        /// <para>
        /// ■ 全共通（以下画面タイトルの案内文にリンクを付与予定）
        /// ■ 周辺のプリンタ探し
        /// ■ 接続先プリンタが見つからない場合
        /// ■ IP検索
        /// ■ インストール完了
        /// 【有線】
        /// ■ 有線接続
        /// 【WL】
        /// ■ 無線接続
        /// ■ SSID選択
        /// ■ 接続先プリンタと印刷
        /// ■ 初期設定
        /// 【WEBTRL】
        /// ■ WEBTRL起動ページ
        /// 【USB】
        /// ■ USB接続
        /// </para>
        /// </summary>
        public static Dictionary<string, string> NetworkTroubleShootGuideUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "JpyWMkSR" },
            { "en-US",  "7zQwwemy" },
            { "fr-FR",  "2HV9cVhL" },
            { "it-IT",  "9e9lNqj0" },
            { "de-DE",  "hgokEb2y" },
            { "es-ES",  "bmICte2g" },
            { "zh-CN",  "io7vOuSC" },
            { "ko-KR",  "9GsOj5oD" },
            { "zh-TW",  "ciPfRfYX" },
            { "ru-RU",  "IxkV7VG6" },
            { "pl-PL",  "TpQgbBfl" },
            { "nl-NL",  "85yx099a" },
            { "nb-NO",  "feJVhufn" },
            { "sv-SE",  "FsKm4GQs" },
            { "da-DK",  "QzI4sxSV" },
            { "fi-FI",  "DawyUGf5" },
            { "cs-CZ",  "HPDRROBM" },
            { "hu-HU",  "MW56vNDP" },
            { "pt-BR",  "ClVhT2TO" },
            { "tr-TR",  "aqILDESP" },
            { "ar-SA",  "dnlcut8U" },
            { "th-TH",  "1ZvgNhXG" },
            { "ms-MY",  "QyS7REO9" },
            { "eu-ES",  "duS2GSc3" },
            { "vi-VN",  "ydQqWgkW" },
            { "ca-ES",  "EBU55xm0" },
            { "sk-SK",  "qyKL5gGs" },
            { "uk-UA",  "ITxrpun1" },
            { "he-IL",  "Zkwo3BIQ" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】<br/>
        /// 「接続成功時の共通エリアのハイパーリンク」も本Dictionaryで管理する
        /// <para>
        /// ■ 無線LAN設定 - ネットワーク設定 - 無線LAN設定 -「簡単あかり設定」でWPSボタンを押して「WPSが完了しました」が表示された場合
        /// </para>
        /// テーブルデータキー：WirelessConfirmConnectMethodSetup
        /// <para>
        /// ■ 接続するプリンタの選択ページ　C（ワイヤレス）で確認した場合、接続先プリンタが見つかります
        /// </para>
        /// </summary>
        public static Dictionary<string, string> WirelessConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "AsUWRoRb" },
            { "en-US",  "a5eRjHO1" },
            { "fr-FR",  "wbwkNZ8u" },
            { "it-IT",  "9fWrcRLZ" },
            { "de-DE",  "vTtGSvKm" },
            { "es-ES",  "AemdYWZz" },
            { "zh-CN",  "NbU7GmBl" },
            { "ko-KR",  "jt4the8f" },
            { "zh-TW",  "6U7gl8EO" },
            { "ru-RU",  "sHPbSRhF" },
            { "pl-PL",  "SahSJ9PR" },
            { "nl-NL",  "w9aWEDv8" },
            { "nb-NO",  "m4ruIAbG" },
            { "sv-SE",  "BpLCqA58" },
            { "da-DK",  "TtzsIbq7" },
            { "fi-FI",  "5ZREOrKA" },
            { "cs-CZ",  "cV88vND1" },
            { "hu-HU",  "QDY9iIm3" },
            { "pt-BR",  "DvEdSD9h" },
            { "tr-TR",  "6KerCKxv" },
            { "ar-SA",  "LJMiSaOn" },
            { "th-TH",  "OurjTu33" },
            { "ms-MY",  "pv7Sl2ax" },
            { "eu-ES",  "aDxaqasW" },
            { "vi-VN",  "rhIkmnVZ" },
            { "ca-ES",  "MBuvOhv3" },
            { "sk-SK",  "4RMUZcv2" },
            { "uk-UA",  "VF2XXjd0" },
            { "he-IL",  "OHDJs88i" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】<br/>
        /// 「接続成功時の共通エリアのハイパーリンク」も本Dictionaryで管理する
        /// <para>
        /// ■ プリンター本体USB画面の見方
        /// </para>
        /// テーブルデータキー：USBConfirmConnectMethodSetup
        /// <para>
        /// ■ 接続するプリンタの選択　A (USBのみ)　複数IFページで確認した場合、Connection Success（ワイヤレス/有線/USB IFあり）
        /// </para>
        /// </summary>
        public static Dictionary<string, string> USBConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "h2yPu0pa" },
            { "en-US",  "pnHL3aWZ" },
            { "fr-FR",  "PCdLvqsX" },
            { "it-IT",  "0Y90VbqY" },
            { "de-DE",  "n9sYnj2K" },
            { "es-ES",  "uairVf7w" },
            { "zh-CN",  "Or4zRrOO" },
            { "ko-KR",  "zNXYYJc2" },
            { "zh-TW",  "3lzBRmZb" },
            { "ru-RU",  "xl2Ph1GR" },
            { "pl-PL",  "hKf7qdIx" },
            { "nl-NL",  "sg4Dphyk" },
            { "nb-NO",  "tROsope3" },
            { "sv-SE",  "6OOPuHym" },
            { "da-DK",  "sMq2eEDj" },
            { "fi-FI",  "oCX3wakJ" },
            { "cs-CZ",  "QOgeKDUe" },
            { "hu-HU",  "zw89Mce4" },
            { "pt-BR",  "E8bV6Rpx" },
            { "tr-TR",  "GC0hF1HR" },
            { "ar-SA",  "6HfL8k5u" },
            { "th-TH",  "bsiEXWts" },
            { "ms-MY",  "96WyFcPA" },
            { "eu-ES",  "cny0r0Kf" },
            { "vi-VN",  "7pyWvHOz" },
            { "ca-ES",  "prk9bQO5" },
            { "sk-SK",  "lkg6W5J2" },
            { "uk-UA",  "lQOGhfGv" },
            { "he-IL",  "ZmxaAmmd" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ プリンター本体総称LAN接続方法
        /// </para>
        /// テーブルデータキー：WiredConfirmConnectMethodSetup
        /// <para>
        /// ■ 接続するプリンタの選択　B・C（ワイヤレス・有線）で確認した場合、接続先プリンタが見つかります
        /// </para>
        /// </summary>
        public static Dictionary<string, string> WiredConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "frlPqE5y" },
            { "en-US",  "chkUtCzE" },
            { "fr-FR",  "MEgoDSJj" },
            { "it-IT",  "WQgodmTr" },
            { "de-DE",  "riXrB9sw" },
            { "es-ES",  "YUoVZ990" },
            { "zh-CN",  "QVzcwlRu" },
            { "ko-KR",  "2vWuVjzN" },
            { "zh-TW",  "aPtnwBQa" },
            { "ru-RU",  "a4eNvBm0" },
            { "pl-PL",  "hEJMPSSX" },
            { "nl-NL",  "uBCApkb1" },
            { "nb-NO",  "WtGka6Ps" },
            { "sv-SE",  "FjFxzxmI" },
            { "da-DK",  "hfcWrFsu" },
            { "fi-FI",  "gqJHlWmR" },
            { "cs-CZ",  "LmGbKaj7" },
            { "hu-HU",  "sOlnwhhQ" },
            { "pt-BR",  "LI05thwB" },
            { "tr-TR",  "ZkVpFqS9" },
            { "ar-SA",  "Ami3bBKe" },
            { "th-TH",  "yrTXiegL" },
            { "ms-MY",  "eRYdfwif" },
            { "eu-ES",  "HF5RHKRp" },
            { "vi-VN",  "3wsP99ny" },
            { "ca-ES",  "AH4uExXw" },
            { "sk-SK",  "4Z6X5OjY" },
            { "uk-UA",  "HCFPKeeb" },
            { "he-IL",  "T44MsSbh" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// テーブルデータキー：SearchWirelessPrinterFailViewModel
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SearchWirelessPrinterFailViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "xvd2PiBd" },
            { "en-US",  "k59fKKqd" },
            { "fr-FR",  "pvmiaC36" },
            { "it-IT",  "8xa32FeR" },
            { "de-DE",  "dlbT3tyH" },
            { "es-ES",  "ovV465bv" },
            { "zh-CN",  "W2rpKve8" },
            { "ko-KR",  "ZYLgWvfo" },
            { "zh-TW",  "u8HSJiNo" },
            { "ru-RU",  "OWipmHwt" },
            { "pl-PL",  "TTXCqQ2A" },
            { "nl-NL",  "MN7kXSHN" },
            { "nb-NO",  "RB3WSYk5" },
            { "sv-SE",  "eUmMVcZV" },
            { "da-DK",  "jHDNYZa2" },
            { "fi-FI",  "BqIby1xc" },
            { "cs-CZ",  "v3n7qdWv" },
            { "hu-HU",  "Pg3kB5Vc" },
            { "pt-BR",  "GibXrUle" },
            { "tr-TR",  "FMT5xWbX" },
            { "ar-SA",  "CiC313Fx" },
            { "th-TH",  "x0QvsRT3" },
            { "ms-MY",  "MZnk1rXz" },
            { "eu-ES",  "aHNmAxCr" },
            { "vi-VN",  "VeWJVnia" },
            { "ca-ES",  "iqDojxEs" },
            { "sk-SK",  "T63MrlVi" },
            { "uk-UA",  "wkpSn2vk" },
            { "he-IL",  "R1WePBdn" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// テーブルデータキー：SearchWiredPrinterFailViewModel
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SearchWiredPrinterFailViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "yZ6FsqvU" },
            { "en-US",  "AbegQcZ8" },
            { "fr-FR",  "7SDIJQHN" },
            { "it-IT",  "Y4rx1R8j" },
            { "de-DE",  "JXnh2LvA" },
            { "es-ES",  "82r4iiEa" },
            { "zh-CN",  "hhT7e93O" },
            { "ko-KR",  "HWoIaygE" },
            { "zh-TW",  "LdxsJLF9" },
            { "ru-RU",  "2v1cAkE7" },
            { "pl-PL",  "ejAWP2Yp" },
            { "nl-NL",  "0r5rCRqw" },
            { "nb-NO",  "9FxlsyJJ" },
            { "sv-SE",  "S1Lz7tqE" },
            { "da-DK",  "3IOaxZ19" },
            { "fi-FI",  "PimeFNFk" },
            { "cs-CZ",  "YxUnScsW" },
            { "hu-HU",  "5gsItHFm" },
            { "pt-BR",  "NCsXtgCp" },
            { "tr-TR",  "DdVwS7eW" },
            { "ar-SA",  "djfkYp2V" },
            { "th-TH",  "1ml6CqJA" },
            { "ms-MY",  "elEErYNB" },
            { "eu-ES",  "GbZM0wGP" },
            { "vi-VN",  "lwOH4ukJ" },
            { "ca-ES",  "I6cYJUKQ" },
            { "sk-SK",  "hFF1NWEf" },
            { "uk-UA",  "pSDaBhQ2" },
            { "he-IL",  "pKj8LgWr" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// テーブルデータキー：SelectIFForUniqueProductsViewModel
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SelectIFForUniqueProductsViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "sdVY8t5J" },
            { "en-US",  "nNfIQvi9" },
            { "fr-FR",  "xKzCs7JP" },
            { "it-IT",  "6KLLWnTT" },
            { "de-DE",  "BNCcdHkJ" },
            { "es-ES",  "l8zuqNvy" },
            { "zh-CN",  "CUPXKnwP" },
            { "ko-KR",  "3u2dFm8e" },
            { "zh-TW",  "ZApwXiLk" },
            { "ru-RU",  "tSWKqNx4" },
            { "pl-PL",  "iazvrj06" },
            { "nl-NL",  "OVpIjV3H" },
            { "nb-NO",  "iVM7c4i2" },
            { "sv-SE",  "it5ZPxR0" },
            { "da-DK",  "x2nHISD2" },
            { "fi-FI",  "pPY5aBWD" },
            { "cs-CZ",  "tt3PhVOJ" },
            { "hu-HU",  "nWApLjsG" },
            { "pt-BR",  "u1zIYpQ6" },
            { "tr-TR",  "dTa9R3RB" },
            { "ar-SA",  "XLFYD0g6" },
            { "th-TH",  "snJAUiCu" },
            { "ms-MY",  "YO7gIxHz" },
            { "eu-ES",  "EUKYwhHm" },
            { "vi-VN",  "37aHvTQo" },
            { "ca-ES",  "k0VFvJlI" },
            { "sk-SK",  "KS85p4rf" },
            { "uk-UA",  "EFlBQjYM" },
            { "he-IL",  "TnM2nWbe" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// テーブルデータキー：SelectIFForCommonProductsViewModel
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SelectIFForCommonProductsViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "kQSQFuWj" },
            { "en-US",  "o74raULt" },
            { "fr-FR",  "Dz30AEYc" },
            { "it-IT",  "IW8ORpAE" },
            { "de-DE",  "ZR56kqIi" },
            { "es-ES",  "2Zx8z9qr" },
            { "zh-CN",  "EpOfiUb1" },
            { "ko-KR",  "BMZPIdpL" },
            { "zh-TW",  "7GFeQ9gL" },
            { "ru-RU",  "Igk6QovK" },
            { "pl-PL",  "eh0S7dTO" },
            { "nl-NL",  "9NRGTvKb" },
            { "nb-NO",  "T8KAODBx" },
            { "sv-SE",  "iGGEZfdx" },
            { "da-DK",  "MNp6D2VS" },
            { "fi-FI",  "l8XlLfIF" },
            { "cs-CZ",  "gq6rigsq" },
            { "hu-HU",  "oPbag19C" },
            { "pt-BR",  "rDLORiOx" },
            { "tr-TR",  "ME9AYRoD" },
            { "ar-SA",  "APqEpKK1" },
            { "th-TH",  "CiMkPg6T" },
            { "ms-MY",  "LZLQbmmx" },
            { "eu-ES",  "O3xkl4Zc" },
            { "vi-VN",  "VCgHU4TO" },
            { "ca-ES",  "sgx3C8F5" },
            { "sk-SK",  "ZkVNyShB" },
            { "uk-UA",  "cbyumkmx" },
            { "he-IL",  "HBTUMDba" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// テーブルデータキー：SelectIFForWirelessViewModel
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SelectIFForWirelessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "U1DoN36U" },
            { "en-US",  "1pZtGoy6" },
            { "fr-FR",  "r1bKLoEP" },
            { "it-IT",  "nwrG0A0H" },
            { "de-DE",  "YLuZ4n6Q" },
            { "es-ES",  "4TGW42jv" },
            { "zh-CN",  "K8iWSwqe" },
            { "ko-KR",  "63NPR315" },
            { "zh-TW",  "9gWyyu0z" },
            { "ru-RU",  "xQ9yj1g5" },
            { "pl-PL",  "LSS7LgQv" },
            { "nl-NL",  "gtSmu1qj" },
            { "nb-NO",  "Do5TrN7E" },
            { "sv-SE",  "ezpz8VUK" },
            { "da-DK",  "dnRuimpH" },
            { "fi-FI",  "rVincD5T" },
            { "cs-CZ",  "VHUlLC58" },
            { "hu-HU",  "YLOBbZPU" },
            { "pt-BR",  "6e85oDna" },
            { "tr-TR",  "saLkt2dT" },
            { "ar-SA",  "Zk34WGSG" },
            { "th-TH",  "jjMxBkgU" },
            { "ms-MY",  "faYvdsvO" },
            { "eu-ES",  "tIHVMsgK" },
            { "vi-VN",  "qLlgXHZy" },
            { "ca-ES",  "0ECnBoye" },
            { "sk-SK",  "PP0EGEM2" },
            { "uk-UA",  "zXgFG5Nh" },
            { "he-IL",  "l7V6eLBW" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// テーブルデータキー：WaitConnectUSBViewModel
        /// </para>
        /// </summary>
        public static Dictionary<string, string> WaitConnectUSBViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "AFO2ZsuZ" },
            { "en-US",  "d0MILV9l" },
            { "fr-FR",  "CDEu2T5a" },
            { "it-IT",  "AsvtgCZL" },
            { "de-DE",  "o0lOfxI6" },
            { "es-ES",  "RYmQS1Sp" },
            { "zh-CN",  "6Vey5IhM" },
            { "ko-KR",  "BJhptmu1" },
            { "zh-TW",  "29MYKsgV" },
            { "ru-RU",  "Wi1g9A64" },
            { "pl-PL",  "2gd7xV0I" },
            { "nl-NL",  "xm3y7lBs" },
            { "nb-NO",  "qHU9E1SP" },
            { "sv-SE",  "kDzoxAhi" },
            { "da-DK",  "A3pQVB7J" },
            { "fi-FI",  "nacYxeon" },
            { "cs-CZ",  "Z9lp63Ci" },
            { "hu-HU",  "bA4qJLT8" },
            { "pt-BR",  "aYEKtyRo" },
            { "tr-TR",  "SFdb0bio" },
            { "ar-SA",  "TdXGgOaM" },
            { "th-TH",  "RjkkId0w" },
            { "ms-MY",  "HZJpfOfz" },
            { "eu-ES",  "8fKsQIFD" },
            { "vi-VN",  "3gxBU91Q" },
            { "ca-ES",  "Dj83invZ" },
            { "sk-SK",  "6SpaSw3Y" },
            { "uk-UA",  "FZ8Yod81" },
            { "he-IL",  "nTca3IJz" },
        };

        /// <summary>
        /// 【USB接続のWebマニュアル案内タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// テーブルデータキー：RecommendOpenUSBWebManual
        /// </para>
        /// </summary>
        public static Dictionary<string, string> RecommendOpenUSBWebManualUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "kayo9H7s" },
            { "en-US",  "mJfV6L15" },
            { "fr-FR",  "bn4zPXyR" },
            { "it-IT",  "X0CZsu1E" },
            { "de-DE",  "2wUh0Adl" },
            { "es-ES",  "oz8gxK5E" },
            { "zh-CN",  "D6otpdlA" },
            { "ko-KR",  "LecfvHWA" },
            { "zh-TW",  "pfcgJoT7" },
            { "ru-RU",  "MdRYXQVZ" },
            { "pl-PL",  "2H1NHU8P" },
            { "nl-NL",  "t3g8QGX0" },
            { "nb-NO",  "VGADDQLp" },
            { "sv-SE",  "X4Ccy9QJ" },
            { "da-DK",  "8YEkGdbg" },
            { "fi-FI",  "khcYF0xH" },
            { "cs-CZ",  "c0PpBvCd" },
            { "hu-HU",  "o56h9377" },
            { "pt-BR",  "NEbAjifj" },
            { "tr-TR",  "ymsSS3yE" },
            { "ar-SA",  "toMSg7Bh" },
            { "th-TH",  "PoJgv863" },
            { "ms-MY",  "AYPLc9Jk" },
            { "eu-ES",  "JwgMyYqS" },
            { "vi-VN",  "jXhFTUn1" },
            { "ca-ES",  "EtFusyFP" },
            { "sk-SK",  "LIXdGDB1" },
            { "uk-UA",  "XxSp5YOV" },
            { "he-IL",  "QtuNVUkA" },
        };

        /// <summary>
        /// 【NaviViewへ案内タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ TRLのダウンロード・インストール方法を見る
        /// </para>
        /// テーブルデータキー：WebTRLManualWithBackButtonViewModel
        /// <para>
        /// ■ 有線WebTRL振替手動ページで、メニューの「TRLのインストール方法を見る」をタッチ
        /// ※ Forgot操作後は95038となる
        /// </para>
        /// ※ [仕様書とは異なり、非AHページへのタッチでもインストーラ起動とする方針に再整理]
        /// </summary>
        public static Dictionary<string, string> WebTRLManualWithBackButtonViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "2aIVL81o" },
            { "en-US",  "A1JJGbwH" },
            { "fr-FR",  "jAemhJI5" },
            { "it-IT",  "8SBX0gGl" },
            { "de-DE",  "zxeqq8hG" },
            { "es-ES",  "wJSKLaQg" },
            { "zh-CN",  "asjDEpNL" },
            { "ko-KR",  "9157Wgeq" },
            { "zh-TW",  "2DI7k4eN" },
            { "ru-RU",  "cfb5N79v" },
            { "pl-PL",  "8XsdquN5" },
            { "nl-NL",  "ckfHwjfd" },
            { "nb-NO",  "vMQQ5QlL" },
            { "sv-SE",  "RCvN4bpl" },
            { "da-DK",  "r9bLjb1S" },
            { "fi-FI",  "4uuTG6WH" },
            { "cs-CZ",  "hs4R2DbN" },
            { "hu-HU",  "MT0lv2dC" },
            { "pt-BR",  "4q0ynCME" },
            { "tr-TR",  "ZnsLRxmQ" },
            { "ar-SA",  "RB0f7q5y" },
            { "th-TH",  "AFtAwyQp" },
            { "ms-MY",  "pzZmmD6C" },
            { "eu-ES",  "H51ivIaR" },
            { "vi-VN",  "76wrK4dL" },
            { "ca-ES",  "CHdpBFpe" },
            { "sk-SK",  "3PH8EhOe" },
            { "uk-UA",  "fpndx7n6" },
            { "he-IL",  "gFp7m2de" },
        };

        /// <summary>
        /// 【“お使いのPCに適したTRLのダウンロード方法を見る”リンク（A要素）タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ TRLのダウンロード・インストール方法を見る(ワイヤード)
        /// </para>
        /// テーブルデータキー：WebTRLWiredViewModel
        /// <para>
        /// ■ 有線WebTRLボタンを押したときの画面　※ Wired Fallback ページ(WebTRL使用)
        /// </para>
        /// ※ [仕様書とは異なり、非AHページへのタッチでもインストーラ起動とする方針に再整理]
        /// </summary>
        public static Dictionary<string, string> WebTRLWiredViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "zr8R4FKQ" },
            { "en-US",  "iKgo2rI0" },
            { "fr-FR",  "SCKJTkmc" },
            { "it-IT",  "adrJTVGp" },
            { "de-DE",  "Tilauu73" },
            { "es-ES",  "jv64wqgD" },
            { "zh-CN",  "QpoMSlvu" },
            { "ko-KR",  "rlfXas4I" },
            { "zh-TW",  "eBUHPI4F" },
            { "ru-RU",  "pMvgrIgk" },
            { "pl-PL",  "lGfN7Ktv" },
            { "nl-NL",  "7FmSxOmR" },
            { "nb-NO",  "VkOMu18b" },
            { "sv-SE",  "qlZioF6p" },
            { "da-DK",  "nYbjFnsi" },
            { "fi-FI",  "ciMHQPMW" },
            { "cs-CZ",  "BXqE0UrX" },
            { "hu-HU",  "SZakZziY" },
            { "pt-BR",  "0L1MdQLS" },
            { "tr-TR",  "740BnoqB" },
            { "ar-SA",  "EDBZ75zy" },
            { "th-TH",  "AHEfjqjJ" },
            { "ms-MY",  "SU89i7Qt" },
            { "eu-ES",  "gx7pdAG7" },
            { "vi-VN",  "YLRXzcTV" },
            { "ca-ES",  "j9EBFdx8" },
            { "sk-SK",  "AKy569VR" },
            { "uk-UA",  "G36vePP6" },
            { "he-IL",  "4sNMj9Qz" },
        };

        /// <summary>
        /// 【Popups ＞ WCKeyCheck ＞ プリンタ表示タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ WebTRL起動ページ - 表示方法を見る (WC鍵)
        /// </para>
        /// テーブルデータキー：WebTRLCLSViewModel
        /// <para>
        /// ■ Background検索用の場合、Webプラグイン直接起動ページ　URL取得タイムアウト
        /// ※ 確認した場合、後工程でTRL変色する　確認した場合、Connection Success（ワイヤレス/有線/USB IF）
        /// </para>
        /// ※ TRL変色条件は2-7-9-1の案件でこの後工程で参照する
        /// [仕様書とは異なり(2-2-3 ※確認した場合)、プリンタ総称部位へのタッチでもインストーラ起動とする方針に再整理]
        /// </summary>
        public static Dictionary<string, string> WebTRLCLSViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "xtoKvQiR" },
            { "en-US",  "URntM7xM" },
            { "fr-FR",  "q3mWJJjX" },
            { "it-IT",  "ojL5Cdo1" },
            { "de-DE",  "FYdIQJ4K" },
            { "es-ES",  "qPz2sOD2" },
            { "zh-CN",  "E6Y9PoBN" },
            { "ko-KR",  "U4jzQJUu" },
            { "zh-TW",  "HegZXdDF" },
            { "ru-RU",  "pgPMNRr8" },
            { "pl-PL",  "307gOzHn" },
            { "nl-NL",  "WsOdandv" },
            { "nb-NO",  "iTSlDwHi" },
            { "sv-SE",  "SuF9qA3F" },
            { "da-DK",  "UjwgielC" },
            { "fi-FI",  "G1JnmFWq" },
            { "cs-CZ",  "QqSVFJoA" },
            { "hu-HU",  "Hz7QbkaD" },
            { "pt-BR",  "aRIw5oI3" },
            { "tr-TR",  "5LCZkdtY" },
            { "ar-SA",  "avaQDy6n" },
            { "th-TH",  "MSXPRXDY" },
            { "ms-MY",  "OvzVDobh" },
            { "eu-ES",  "jleuFg7R" },
            { "vi-VN",  "dZIBQ5WK" },
            { "ca-ES",  "ZfBMQhBQ" },
            { "sk-SK",  "uoLa6tMs" },
            { "uk-UA",  "tnH0ynnL" },
            { "he-IL",  "LhdwgCE2" },
        };

        /// <summary>
        /// 【NaviViewへ案内タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ 無線WebTRL振替手動ページ(ネットワークを切り替えた場合)
        /// </para>
        /// テーブルデータキー：WebTRLManualViewModel
        /// <para>
        /// ■ 下部導線の「戻る」ボタンをタッチ
        /// </para>
        /// ※ [仕様書とは異なり、非AHページへのタッチでもインストーラ起動とする方針に再整理]
        /// </summary>
        public static Dictionary<string, string> WebTRLManualViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "GeG5l83b" },
            { "en-US",  "XI3ToocP" },
            { "fr-FR",  "EVVF8gaA" },
            { "it-IT",  "r4W9mzw7" },
            { "de-DE",  "mJYduVQn" },
            { "es-ES",  "NLS3ldhZ" },
            { "zh-CN",  "QULigauY" },
            { "ko-KR",  "3Qgt6ngP" },
            { "zh-TW",  "ZvTNwaxL" },
            { "ru-RU",  "wrMgVLUc" },
            { "pl-PL",  "EagNGZvP" },
            { "nl-NL",  "DoNcqb5j" },
            { "nb-NO",  "4mCNVqmJ" },
            { "sv-SE",  "cJUeCfd8" },
            { "da-DK",  "yFMBSswt" },
            { "fi-FI",  "y43N3uTx" },
            { "cs-CZ",  "uQJg734Y" },
            { "hu-HU",  "cySRiNnF" },
            { "pt-BR",  "2dV5clFg" },
            { "tr-TR",  "hJld6Qkd" },
            { "ar-SA",  "UiSbarIy" },
            { "th-TH",  "NqLVocHP" },
            { "ms-MY",  "jQktRk7p" },
            { "eu-ES",  "aKIBatBF" },
            { "vi-VN",  "25F3HUX5" },
            { "ca-ES",  "u1oGMpVv" },
            { "sk-SK",  "RekzDQZ7" },
            { "uk-UA",  "AH8esOJi" },
            { "he-IL",  "LH75n4C2" },
        };

        /// <summary>
        /// 【Popup：入力誤りで画面遷移参照をタッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ Connection port protocol
        /// </para>
        /// テーブルデータキー：InputIPAddressViewModel
        /// <para>
        /// ■ AinputIP addressページ
        /// </para>
        /// ※ [仕様書とは異なり、非AHページへのタッチでもインストーラ起動とする方針に再整理]
        /// </summary>
        public static Dictionary<string, string> InputIPAddressViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "RAxsIHh3" },
            { "en-US",  "3Lijz4hU" },
            { "fr-FR",  "vRrjAzv5" },
            { "it-IT",  "PyrmW7kA" },
            { "de-DE",  "Ir0GjKwr" },
            { "es-ES",  "ieY35hMJ" },
            { "zh-CN",  "Uupr65Th" },
            { "ko-KR",  "jkBoQUrv" },
            { "zh-TW",  "exG5V8E3" },
            { "ru-RU",  "kI8iL7vb" },
            { "pl-PL",  "W6n9TKsW" },
            { "nl-NL",  "sMA2ooyw" },
            { "nb-NO",  "lXStwuS4" },
            { "sv-SE",  "aU3OAIfs" },
            { "da-DK",  "sq1HVNmT" },
            { "fi-FI",  "TaK96rV5" },
            { "cs-CZ",  "CsvXEnRw" },
            { "hu-HU",  "IDAc4Gp9" },
            { "pt-BR",  "mejLLEPK" },
            { "tr-TR",  "asoaUyEn" },
            { "ar-SA",  "XT70715R" },
            { "th-TH",  "HWnzxgFZ" },
            { "ms-MY",  "9vMyMmW2" },
            { "eu-ES",  "H6UUux6v" },
            { "vi-VN",  "Hs7LVcAn" },
            { "ca-ES",  "NW4iDuen" },
            { "sk-SK",  "2Sz4dLvx" },
            { "uk-UA",  "R4rgtAne" },
            { "he-IL",  "qzWZeofv" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】<br/>
        /// 「IP検索TOP画面のハイパーリンク」及び「IP検索失敗画面のハイパーリンク」も本Dictionaryで管理する
        /// <para>
        /// ■ IPアドレスの参照方法
        /// </para>
        /// テーブルデータキー：SearchWithIPFail
        /// <para>
        /// ■ IP検索ページ　※ IP検索失敗時ページ
        /// </para>
        /// ※※ 仕様書未記載のため、全共通でセットアップガイドIP検索手動ページの記載をもとに独自判断とした。
        /// </summary>
        public static Dictionary<string, string> SearchWithIPFailUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "PJsvUwyv" },
            { "en-US",  "5HiyqJcJ" },
            { "fr-FR",  "3h0EzAu9" },
            { "it-IT",  "UNKb1eEZ" },
            { "de-DE",  "raWe0vIU" },
            { "es-ES",  "iLMvCKiG" },
            { "zh-CN",  "MttHDC7C" },
            { "ko-KR",  "LQ2iiTVM" },
            { "zh-TW",  "pHZrxglH" },
            { "ru-RU",  "p5vCvljm" },
            { "pl-PL",  "hrMlAP7v" },
            { "nl-NL",  "rEz5e7GM" },
            { "nb-NO",  "BLthiopb" },
            { "sv-SE",  "Nbxzr6rd" },
            { "da-DK",  "IM8NwVbA" },
            { "fi-FI",  "OqLOVwE3" },
            { "cs-CZ",  "xYL5dzz0" },
            { "hu-HU",  "FbZ7EUKK" },
            { "pt-BR",  "6AhwjDMx" },
            { "tr-TR",  "yHNuU9Tz" },
            { "ar-SA",  "4uriknPL" },
            { "th-TH",  "vx2n2feG" },
            { "ms-MY",  "h5XOHr9J" },
            { "eu-ES",  "3pqwhUDr" },
            { "vi-VN",  "lduhNIBo" },
            { "ca-ES",  "g2gfZuLm" },
            { "sk-SK",  "hl9Ilr3e" },
            { "uk-UA",  "q8cLCY2N" },
            { "he-IL",  "HgiiWb7U" },
        };

        /// <summary>
        /// 【Popupで表示参照タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ Connection port protocol
        /// </para>
        /// テーブルデータキー：SearchWithIPFail_UnsupportDevice
        /// <para>
        /// ■ IP検索で対応していないモデルか、LANケーブミニが挿されているかの確認ダイアログ
        /// </para>
        /// </summary>
        public static Dictionary<string, string> SearchWithIPFail_UnsupportDeviceUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "rItW5me2" },
            { "en-US",  "QZ8eJsef" },
            { "fr-FR",  "qwaD6Df6" },
            { "it-IT",  "TUfbqgs2" },
            { "de-DE",  "ew8IZxMX" },
            { "es-ES",  "nnpGomRJ" },
            { "zh-CN",  "RC1tIjlD" },
            { "ko-KR",  "O12PIMNp" },
            { "zh-TW",  "aIh6UhAK" },
            { "ru-RU",  "FwOUQTUt" },
            { "pl-PL",  "M7IN81TN" },
            { "nl-NL",  "4U1CcLNY" },
            { "nb-NO",  "SuarrZBe" },
            { "sv-SE",  "4r3VfVfM" },
            { "da-DK",  "N7snEkOU" },
            { "fi-FI",  "I5dmPRsC" },
            { "cs-CZ",  "gwu3JwyK" },
            { "hu-HU",  "I0u4O3pi" },
            { "pt-BR",  "nLnMBDCJ" },
            { "tr-TR",  "MfrzA9Du" },
            { "ar-SA",  "N2zUUGhg" },
            { "th-TH",  "74AHeF5t" },
            { "ms-MY",  "1nu7SA5q" },
            { "eu-ES",  "it3xW4z8" },
            { "vi-VN",  "PGDePILi" },
            { "ca-ES",  "u1HEoyzj" },
            { "sk-SK",  "y49tLEZb" },
            { "uk-UA",  "ET0iC5TB" },
            { "he-IL",  "9MMCuWmp" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ プリンタ本体有線LAN状態確認方法
        /// </para>
        /// テーブルデータキー：ClSConfirmConnectMethodSetup
        /// <para>
        /// ■ 本体設定の接続で、無線検査で有線インストールだった場合、かつ、複合機が2台以上存在した場合の、接続先プリンタ見つかりました画面 : 画像1<br/>
        /// ■ CLS接続確認ダイアログが表示された場合、接続先プリンタが見つかります : 画像2<br/>
        /// ■ CLS接続結果ダイアログが表示された場合、接続先プリンタが見つかります : 画像3
        /// </para>
        /// </summary>
        public static Dictionary<string, string> ClSConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "Y8KeqH8B" },
            { "en-US",  "uCVQJsli" },
            { "fr-FR",  "BIW3KyRM" },
            { "it-IT",  "U84lCn6u" },
            { "de-DE",  "bRfPmL2n" },
            { "es-ES",  "kqP6KhuR" },
            { "zh-CN",  "zokWfk1X" },
            { "ko-KR",  "Sjno05nY" },
            { "zh-TW",  "erjvQK5y" },
            { "ru-RU",  "lSpWtxQM" },
            { "pl-PL",  "t7Awg4fg" },
            { "nl-NL",  "miVyHiVE" },
            { "nb-NO",  "mcVZLCKb" },
            { "sv-SE",  "uMYe7zTF" },
            { "da-DK",  "fWyTXsgq" },
            { "fi-FI",  "NX5NKKuW" },
            { "cs-CZ",  "azCV0Ksy" },
            { "hu-HU",  "FQMCo6H4" },
            { "pt-BR",  "r6ZZQhAJ" },
            { "tr-TR",  "uMIG0Bqo" },
            { "ar-SA",  "1NNQ8Ek5" },
            { "th-TH",  "ssL6mcle" },
            { "ms-MY",  "xVQwlpjy" },
            { "eu-ES",  "wi2Daao0" },
            { "vi-VN",  "PECetM1J" },
            { "ca-ES",  "TvR4jbRN" },
            { "sk-SK",  "OsZ12qrL" },
            { "uk-UA",  "Bc1vlHJp" },
            { "he-IL",  "5y8Kr96D" },
        };

        /// <summary>
        /// 【下部メニュー「ヘルプ」タッチで別ウィンドウブラウザ起動】
        /// <para>
        /// ■ プリンタ本体有線LAN状態確認方法
        /// </para>
        /// テーブルデータキー：ClSConfirmConnectContinueSetup
        /// <para>
        /// ■ 本体設定の接続で、無線検査で有線インストールだった場合の接続確認ダイアログが表示された場合、接続先プリンタが見つかります
        /// </para>
        /// </summary>
        public static Dictionary<string, string> ClSConfirmConnectContinueSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            { "ja-JP",  "mfwiuiVQ" },
            { "en-US",  "p19pXWWz" },
            { "fr-FR",  "7KFrgAxo" },
            { "it-IT",  "cB8iTzwx" },
            { "de-DE",  "F5zFSEXq" },
            { "es-ES",  "W5K7rnIK" },
            { "zh-CN",  "LVzpYBzN" },
            { "ko-KR",  "IIhLs7ib" },
            { "zh-TW",  "TacZcbaI" },
            { "ru-RU",  "fbO6POaR" },
            { "pl-PL",  "lzS8qzxS" },
            { "nl-NL",  "wk5Y2hAL" },
            { "nb-NO",  "6G2dOdNf" },
            { "sv-SE",  "DoFTNDRD" },
            { "da-DK",  "TGb9vpRR" },
            { "fi-FI",  "laxurYnH" },
            { "cs-CZ",  "jc9WC2g0" },
            { "hu-HU",  "B2z6sozv" },
            { "pt-BR",  "kS6fKtbj" },
            { "tr-TR",  "NmWTbbGJ" },
            { "ar-SA",  "cXI6rCUE" },
            { "th-TH",  "JeOls4dD" },
            { "ms-MY",  "xkEOp9nO" },
            { "eu-ES",  "d0JUkWus" },
            { "vi-VN",  "FVHgRYvv" },
            { "ca-ES",  "1IW5d0lQ" },
            { "sk-SK",  "QorkC0OV" },
            { "uk-UA",  "N2rsA60s" },
            { "he-IL",  "KPRslL2k" },
        };

        #endregion

        #region ExeParam値を使用する定数、ディクショナリデータ

        /// <summary>
        /// ESetupアプリケーションのモード名とそれを表す列挙型を対応づけた辞書。
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeMode> ExeModeDictionary { get; } =
            new Dictionary<string, ExeMode>()
            {
                { AppConstants.EXEMODE_NORMAL , ExeMode.Normal },
                { AppConstants.EXEMODE_DEBUG , ExeMode.Debug },
                { AppConstants.EXEMODE_CAPTURE , ExeMode.Capture },
                { AppConstants.EXEMODE_SETTING , ExeMode.Setting },
            };


        /// <summary>
        /// 設定モードにおける操作対象ターゲットの名前と、setupExeを起動する設定モードクラスの型との辞書。
        /// </summary>
        internal static IReadOnlyDictionary<ExeMode, Type> ExeModeTypeDictionary { get; } =
            new Dictionary<ExeMode, Type>()
            {
                { ExeMode.Normal, typeof( NormalMode ) },
                { ExeMode.Debug, typeof( DebugMode ) },
                { ExeMode.Capture, typeof( CaptureMode ) },
                { ExeMode.Setting, typeof( SettingMode ) },
            };

        /// <summary>
        /// ESetupアプリケーションの起動パラメータ名と、それを表す列拳体を対応づけた辞書。
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeParamName> ExeParamDictionary { get; } =
            new Dictionary<string, ExeParamName>()
            {
                { AppConstants.EXEPARAM_LANGID , ExeParamName.LangID },
                { AppConstants.EXEPARAM_DOTNET_VERSION , ExeParamName.DotNetVersion },
                { AppConstants.EXEPARAM_DOTNET_INSTALLTIME , ExeParamName.DotNetInstallTime },
                { AppConstants.EXEPARAM_RESIDENCE , ExeParamName.Residence },
                { AppConstants.EXEPARAM_LOGOUT_LISTENER , ExeParamName.LogOutListner },
                { AppConstants.EXEPARAM_ONLINEPATH_IN , ExeParamName.OnlinePathIn },
                { AppConstants.EXEPARAM_ONLINEPATH_OUT , ExeParamName.OnlinePathOut },
                { AppConstants.EXEPARAM_OFFLINEPATH_IN , ExeParamName.OfflinePathIn },
                { AppConstants.EXEPARAM_OFFLINEMODE , ExeParamName.OfflineMode },
                { AppConstants.EXEPARAM_CHANGETIMEOUT , ExeParamName.ChangeTimeout },
                { AppConstants.EXEPARAM_CHANGESUPPORTEDDEVICE , ExeParamName.ChangeSupportedDevice },
                { AppConstants.EXEPARAM_TSHARK_ADAPTERNAME, ExeParamName.TsharkAdapterName },
                { AppConstants.EXEPARAM_TSHARK_ARGS, ExeParamName.TsharkArgs },
                { AppConstants.EXEPARAM_TSHARK_PATH, ExeParamName.TsharkPath },
                { AppConstants.EXEPARAM_DEFAULT , ExeParamName.Default },
            };

        /// <summary>
        /// ESetupアプリケーションの起動パラメータそれぞれの値に対する条件の辞書。
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, Predicate<string>> ExeParamNameValueConditionDictionary { get; } =
            new Dictionary<ExeParamName, Predicate<string>>()
            {
                { ExeParamName.LangID, v => int.TryParse(v, out _) },
                { ExeParamName.DotNetVersion, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.DotNetInstallTime, v => { int.TryParse(v, out var t); return 0 < t; } },
                { ExeParamName.Residence, v => ResidenceValue.Contains(v) },
                { ExeParamName.LogOutListner, v => LogOutListnerValueList.Contains(v) },
                { ExeParamName.OnlinePathIn, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.OnlinePathOut, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.OfflinePathIn, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.OfflineMode, v => bool.TryParse(v, out _) },
                { ExeParamName.ChangeTimeout, v => bool.TryParse(v, out _) },
                { ExeParamName.ChangeSupportedDevice, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.TsharkAdapterName, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.TsharkArgs, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.TsharkPath, v => !string.IsNullOrWhiteSpace(v) },
                { ExeParamName.Default, v => true },
            };

        /// <summary>
        /// 設定モードで利用する値と、その対応するターゲットを対応づけた辞書。
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, string> ExeParamSettingDictionary { get; } =
            new Dictionary<ExeParamName, string>()
            {
                { ExeParamName.LogOutListner, "LogOutListner" },
                { ExeParamName.OnlinePathOut, "OnlineModePath_Out" },
                { ExeParamName.OfflinePathIn, "OfflineModePath" },
                { ExeParamName.TsharkAdapterName, "TsharkAdapterName" },
                { ExeParamName.TsharkArgs, "TsharkArgs" },
                { ExeParamName.TsharkPath, "TsharkPath" },
            };

        #endregion

        #region アプリケーション独自定数・辞書項目

        /// <summary>
        /// ログインユーザーアカウントに判断する値と管理者アカウント、標準アカウントを紐づけした辞書データを提供する
        /// </summary>
        internal static IReadOnlyDictionary<string, AppModel_Properties.AccountType> LoginUserAccountDictionary { get; } =
            new Dictionary<string, AppModel_Properties.AccountType>()
            {
                { AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN, AppModel_Properties.AccountType.Administrator },
                { AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD, AppModel_Properties.AccountType.Standard },
            };

        /// <summary>
        /// 利用可能なユーザーの居住地の値を提供する
        /// </summary>
        private static IReadOnlyList<string> ResidenceValue { get; } = new List<string>() {
            AppConstants.EXEPARAM_RESIDENCE_VALUE_AMERICA,
            AppConstants.EXEPARAM_RESIDENCE_VALUE_ASIA,
            AppConstants.EXEPARAM_RESIDENCE_VALUE_EUROPE,
            AppConstants.EXEPARAM_RESIDENCE_VALUE_OCEANIA,
            AppConstants.EXEPARAM_RESIDENCE_VALUE_ASIA_JP
        };

        /// <summary>
        /// ログアウトリスナの指定値を提供する
        /// </summary>
        private static IReadOnlyList<string> LogOutListnerValueList { get; } = new List<string>() {
            AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_CMD,
            AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_FILE,
            AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_VSCMD
        };

        /// <summary>
        /// 各共通画面で利用するESPコントロールの読み込みディレクトリ文字列を格納するディクショナリ
        /// </summary>
        public IReadOnlyDictionary<ESPControlType, string> ESPDefaultResouceDictionary { get; }
            = new Dictionary<ESPControlType, string>
            {
                { ESPControlType.Download, "PSVM21" },
                { ESPControlType.Installation, "PSVM22" },
                { ESPControlType.Processing, "PSVM24" },
                { ESPControlType.Success, "PSVM26" },
                { ESPControlType.Celebration, "PSVM25" },
            };

        /// <summary>
        /// Product DAT DLに利用するフォルダ名を格納するディレクショナリを提供する
        /// </summary>
        public IReadOnlyDictionary<AppModel_Properties.DLProcessType, string> DLProcessTypeFolderDictionary { get; }
            = new Dictionary<AppModel_Properties.DLProcessType, string>
            {
                { AppModel_Properties.DLProcessType.Latest, "LATEST_XML" },
                { AppModel_Properties.DLProcessType.Addon, "APP_XML" },
                { AppModel_Properties.DLProcessType.Driver, "APP_MODULE" },
                { AppModel_Properties.DLProcessType.Unique, "SendDetails" },
            };

        /// <summary>【公通】<br/>順序に沿って必須の日本国内向け行イベントアプリ ID リスト</summary>
        public IReadOnlyList<string> RequiredJPAppList { get; } = new List<string>() { "E001", "E003" };

        /// <summary>【公通】<br/>順序に沿って必須の海外向け行イベントアプリ ID リスト</summary>
        public IReadOnlyList<string> RequireOverseadAppList { get; } = new List<string>() { "E002", "E004" };

        /// <summary>【公通】<br/>順序に沿って日本国内向け必須ではない行イベントアプリ ID リスト</summary>
        public IReadOnlyList<string> JPAppIgnoreList { get; } = new List<string>() { "NSPH", "AWI_", "E002", "E004" };

        /// <summary>【公通】<br/>必須ではない行イベントアプリ ID リスト</summary>
        public IReadOnlyList<string> OverseadAppIgnoreList { get; } = new List<string>() { "NSPH", "AWI_", "E001", "E003" };

        /// <summary>【公通】<br/>ドライバアプリ ID とドライバ名称とを対応させたディクショナリ</summary>
        public IReadOnlyDictionary<string, string> DriverAppDictionary { get; } = new Dictionary<string, string>()
        {
            { "E001", "SFP" }, { "E002", "SFP" }, { "E003", "MFP" }, { "E004", "MFP" },
        };

        /// <summary>【アプリ全体】<br/>常設FAUP内で保持している ESP ファイルパス取得先ディクショナリ</summary>
        public IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; } = new Dictionary<string, string>()
        {
            { "ja-JP", "Japanese" }, { "en-US", "English" }, { "fr-FR", "French" }, { "de-DE", "German" }, { "it-IT", "Italian" },
            { "es-ES", "Spanish" }, { "pt-BR", "Brazilian_Portuguese" }, { "nl-NL", "Dutch" }, { "da-DK", "Danish" },
            { "nb-NO", "Norwegian" }, { "sv-SE", "Swedish" }, { "fi-FI", "Finnish" }, { "pl-PL", "Polish" }, { "cs-CZ", "Czech" },
            { "ru-RU", "Russian" }, { "hu-HU", "Hungarian" }, { "tr-TR", "Turkish" }, { "ar-SA", "Arabic" }, { "sk-SK", "Slovak" },
            { "zh-CN", "Simplified_Chinese" }, { "zh-TW", "Traditional_Chinese" }, { "ko-KR", "Korean" }, { "th-TH", "Thai" },
            { "vi-VN", "Vietnamese" }, { "eu-ES", "Basque" }, { "ms-MY", "Malay" }, { "ca-ES", "Catalan" }
        };

        /// <summary>【アプリ全体】<br/>ESP を導入しない言語 (今後増える可能性あり)</summary>
        public IReadOnlyList<string> ESPNotSupportLangIDList { get; }
            = new List<string>() { "1058", "1037" };

        /// <summary>【アプリ全体】<br/>ESP を導入しない「注文地域」(今後増える可能性あり)</summary>
        public IReadOnlyList<string> ESPNotSupportRegionList { get; }
            = new List<string>() { "UA", "IL" };

        #endregion
    }
}
