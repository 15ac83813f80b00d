/*
 * Holds the type tables that chain an ESetup use case down to native wrappers.
 * UseCaseTypeDictionary maps each ESetup use case class to the core use case that runs it, and
 * UseCaseServiceTypeDictionary lists the services each core use case needs.
 * ServiceDllWrapperTypeDictionary lists the DLL wrappers each service needs, and
 * DllWrapperArgsDictionary gives constructor arguments for two of those wrappers. Further internal
 * properties read lists and maps from an injected IAppModelDictionaries, and
 * EPISOAndLCIDCorrespondenceDictionary maps numeric string keys to two-letter language codes by
 * exact string match.
 */
using System;
using System.Collections.Generic;
using Selnevel.EP.Setup.Core.Properties;
using Selnevel.EP.Setup.Service.Services;
using Selnevel.EP.Setup.Net.Cnwiimm;
using Selnevel.EP.Setup.UseCase.AddonPreparation;
using Selnevel.EP.Setup.UseCase.InitialSetup;
using Selnevel.EP.Setup.UseCase.MyPreparation;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwidsd;
using Selnevel.IJ.Setup.Net.Cnwidsd.Properties;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Net.Cnwhdl;
using Selnevel.IJ.Setup.Net.Cnwiius;
using Selnevel.IJ.Setup.Net.Cnmpu3;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.Setup.Net.Cnwidif;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.DriverSetup;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;

namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    /// <summary>
    /// This class contains the application model's built-in dictionaries.
    /// </summary>
    public sealed class AppModelDictionaries : IEPCoreDictionaries
    {
        #region postbuild
        /// <summary>
        /// Injected source for the postbuild properties. Until it is set, each of those returns
        /// null except UrlDictionary, which returns a new empty dictionary on every read, so
        /// callers of the list and map properties must handle null.
        /// </summary>
        private static IAppModelDictionaries? dictionaries;

        /// <summary>
        /// AppModelで使用する辞書設定
        /// </summary>
        public static IAppModelDictionaries? Dictionaries
        {
            // Returns whatever was last assigned, and null before any assignment.
            get => dictionaries;
            // Every assignment, null included, also repoints the EP core side, not only the first
            // assignment.
            set
            {
                // The value is stored before registration, so the core holder is switched only
                // once the new data is in place.
                dictionaries = value;
                // Each set creates a fresh AppModelDictionaries and replaces whatever
                // EPCoreDictionaries.Dictionaries held before.
                EPCoreDictionaries.Dictionaries = new AppModelDictionaries();
            }
        }
        #endregion

        /// <summary>
        /// UseCaseのTypeと実行クラスTypeの紐づけ辞書
        /// </summary>
        public static IReadOnlyDictionary<Type /* UseCase */, Type /* 実行Cleass */> UseCaseTypeDictionary { get; } = new Dictionary<Type /* InterfaceのType */, Type /* classのType */>
        {
            { typeof(ESetupMyPreparationUseCase), typeof(EPMyPreparationUseCase) },
            { typeof(ESetupConnectionUseCase), typeof(ConnectionUseCase) },
            { typeof(ESetupDriverSetupUseCase), typeof(DriverSetupUseCase) },
            { typeof(ESetupOnlineProcessUseCase), typeof(OnlineProcessUseCase) },
            { typeof(ESetupInitialSetupUseCase), typeof(EPInitialSetupUseCase) },
            { typeof(ESetupAddonPreparationUseCase), typeof(EPAddonPreparationUseCase) }
        };

        /// <summary>
        /// UseCaseと紐づくServiceの辞書
        /// </summary>
        public static IReadOnlyDictionary<Type /* UseCase */, IEnumerable<Type> /* 紐づくService */> UseCaseServiceTypeDictionary { get; } = new Dictionary<Type /* UseCase */, IEnumerable<Type> /* 紐づくService */>
        {
            { typeof(EPMyPreparationUseCase), new[] { typeof(AppInfoRegisterService), typeof(EPAppInstallService), typeof(WebManualService) } },
            { typeof(ConnectionUseCase), new[] { typeof(SnmpLanSearchService), typeof(EPUsbSearchService), typeof(EPCablelessSetupService), typeof(WebManualService) } },
            { typeof(DriverSetupUseCase), new[] { typeof(EPDriverSetupService), typeof(AppInfoRegisterService), typeof(TestPrintService), typeof(DefaultPrinterService), typeof(SnmpLanSearchService) } },
            { typeof(OnlineProcessUseCase), new[] { typeof(LatestProcessService), typeof(EPApplicationDLProcessService) } },
            { typeof(EPInitialSetupUseCase), Array.Empty<Type>() },
            { typeof(EPAddonPreparationUseCase), new[] { typeof(EPAppInstallService), typeof(AppInfoRegisterService), typeof(WebManualService)} }
        };

        /// <summary>
        /// ServiceクラスとServiceDLLWrapperクラスの紐づけ辞書
        /// </summary>
        public static IReadOnlyDictionary<Type /* Service */, IEnumerable<Type> /* Service実行関数と紐づくDllWrapperクラス一式 */> ServiceDllWrapperTypeDictionary { get; } = new Dictionary<Type, IEnumerable<Type>>
        {
            { typeof(SnmpLanSearchService), new[] { typeof(CnwidsdWrapper) } },
            { typeof(EPUsbSearchService), new[] { typeof(CnwiiusWrapper), typeof(Cnmpu3Wrapper), typeof(CnwwapiWrapper) } },
            { typeof(EPCablelessSetupService), new[] { typeof(CnwidifWrapper), typeof(CnwidssWrapper), typeof(CnwwapiWrapper) } },
            { typeof(LatestProcessService), new[] { typeof(CnwhdlWrapper), typeof(CnwwapiWrapper) } },
            { typeof(EPApplicationDLProcessService), new[] { typeof(CnwhdlWrapper) } },
            { typeof(EPDriverSetupService), new[] { typeof(EPCnwiimmWrapper) } },
            { typeof(EPAppInstallService), Array.Empty<Type>() },
            { typeof(AppExecuteService), new[] { typeof(CnwwapiWrapper) } },
            { typeof(AppInfoRegisterService), new[] { typeof(CnwwapiWrapper), typeof(CnwidssWrapper)} },
            { typeof(TestPrintService), new[] { typeof(CnwwapiWrapper) } },
            { typeof(DefaultPrinterService), new[] { typeof(CnwwapiWrapper) } },
            { typeof(WebManualService), new[] { typeof(CnwwapiWrapper) } }
        };

        /// <summary>
        /// UWPから取れる言語と詳細テスト仕様書に記載されているCultureListからのマッピング辞書
        /// KeyをレジストのID、値を言語コードとする
        /// </summary>
        public static IReadOnlyDictionary<string, string> EPISOAndLCIDCorrespondenceDictionary { get; } = new Dictionary<string, string>()
        {
            { "1033", "EN" },
            { "1041", "JP" },
            { "1036", "FR" },
            { "1040", "IT" },
            { "1031", "DE" },
            { "3082", "ES" },
            { "2052", "SC" },
            { "1028", "TC" },
            { "1042", "KO" },
            { "1049", "RU" },
            { "1043", "NL" },
            { "1030", "DA" },
            { "1035", "FI" },
            { "1053", "SV" },
            { "1044", "NO" },
            { "1046", "PT" },
            { "1038", "HU" },
            { "1029", "CS" },
            { "1045", "PL" },
            { "1054", "TH" },
            { "1055", "TR" },
            { "1051", "SK" },
            { "1058", "UK" },
            { "1025", "AR" },
            { "1066", "VI" },
            { "1069", "EU" },
            { "1086", "MS" },
            { "1027", "CA" },
            { "1037", "HE" }
        };

        /// <summary>
        /// ドライバDLLのWrapperクラスの辞書
        /// </summary>
        public static IReadOnlyDictionary<Type /* DLLのWrapperクラス */, IEnumerable<object?> /* constructorに使用される引数 */> DllWrapperArgsDictionary { get; } = new Dictionary<Type, IEnumerable<object?>>
        {
            { typeof(CnwidsdWrapper), new List<object>() { PrinterSearchType.WSD } },
            { typeof(CnwwapiWrapper), new List<object>() { GetLoginUserAccountTypeForCnwwapi() } },
        };
        #region postbuild

        /// <summary>
        /// ダウンロードファイルの格納ディレクトリ
        /// </summary>
        internal static IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary => Dictionaries?.DLProcessTypeFolderDictionary;

        /// <summary>
        /// 必須アプリケーションリスト（日本モデル）
        /// </summary>
        internal static IReadOnlyList<string> RequiredJPAppList => Dictionaries?.RequiredJPAppList;

        /// <summary>
        /// 必須アプリケーションリスト（海外モデル）
        /// </summary>
        internal static IReadOnlyList<string> RequiredOverseadAppList => Dictionaries?.RequireOverseadAppList;

        /// <summary>
        /// 除外アプリ（日本モデル）
        /// </summary>
        internal static IReadOnlyList<string> JPAppIgnoreList => Dictionaries?.JPAppIgnoreList;

        /// <summary>
        /// 除外アプリ（海外モデル）
        /// </summary>
        internal static IReadOnlyList<string> OverseadAppIgnoreList => Dictionaries?.OverseadAppIgnoreList;

        /// <summary>
        /// 起動アプリ
        /// </summary>
        internal static IReadOnlyDictionary<string /* Language */, string /* Resource Language */> DriverAppDictionary => Dictionaries?.DriverAppDictionary;

        /// <summary>
        /// ESP
        /// </summary>
        internal static IReadOnlyDictionary<string, string> ESPIniPathDictionary => Dictionaries?.ESPIniPathDictionary;

        /// <summary>
        /// ESPアプリケーション非サポート言語一覧
        /// </summary>
        internal static IReadOnlyList<string> ESPNotSupportLangIDList => Dictionaries?.ESPNotSupportLangIDList;

        /// <summary>
        /// ESPアプリケーション非サポートリージョン一覧
        /// </summary>
        internal static IReadOnlyList<string> ESPNotSupportRegionList => Dictionaries?.ESPNotSupportRegionList;

        /// <summary>
        /// URL辞書：Region -> Language -> URL
        /// </summary>
        internal static IReadOnlyDictionary<string, Dictionary<string, string>> UrlDictionary => Dictionaries?.UrlDictionary ?? new Dictionary<string, Dictionary<string, string>>();
        #endregion

        /// <summary>
        /// CnwwapiWrapperのコンストラクタ引数であるLoginUserAccountTypeをAccountTypeから変換する
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        private static LoginUserAccountType GetLoginUserAccountTypeForCnwwapi()
        {
            // Runs once, from the static initializer of DllWrapperArgsDictionary, so the account
            // type given to CnwwapiWrapper is captured when the class's static data is
            // initialized. AppModelSettings.Settings should be set by then. A null Settings makes
            // LoginUserAccount fall back to Admin, and later changes to the settings are not seen.
            if (AppModelSettings.LoginUserAccount == AccountType.Admin)
            {
                // AccountType and LoginUserAccountType are separate types, so each supported value
                // is mapped explicitly.
                return LoginUserAccountType.Admin;
            }
            else if(AppModelSettings.LoginUserAccount == AccountType.Standard)
            {
                return LoginUserAccountType.Standard;
            }
            else
            {
                // Any other AccountType value is written to the trace before the throw, so the
                // actual value can be seen.
                CrossModelHandler.TraceLog($"CurrentUserAccount is { AppModelSettings.LoginUserAccount }"); 
                // Because this runs inside a static initializer, the exception reaches callers as
                // a TypeInitializationException on first use of AppModelDictionaries, and later
                // accesses to the type fail again.
                throw new Exception(); // ここには来ない
            }
        }

    }
}
