/*
 * Holds the wizard's lookup tables as in-code data and turns them into the dictionaries that the
 * view, view-model and app-model layers read through the three interfaces the class implements.
 * Three private row tables, for screens, popups and message boxes, each store positional object
 * arrays whose first slot is a screen ID. The accessor properties project those rows into keyed
 * dictionaries on every read instead of caching them. The other members are ready-built
 * dictionaries and lists: help-page codes per screen and culture, start-up mode and parameter
 * names with their value checks, download folder names, app code lists, and ESP resource and
 * language tables. Static members are built once, when the type is first used, and instance
 * members point at that same static data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.View.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;

namespace Selnevel.IJ.ESetup.App.Properties
{
    /// <summary>
    /// アプリケーションプロジェクトで定義されるディクショナリーの集合を管理するクラスです。
    /// </summary>
    internal class AppDictionaries
        : Selnevel.IJ.ESetup.View.Properties.IViewDictionaries
        , Selnevel.IJ.ESetup.ViewModel.Properties.IViewModelDictionaries
        , Selnevel.IJ.ESetup.AppModel.Properties.IAppModelDictionaries
    {
        /// <summary>
        /// ViewModelで使用するUseCaseクラスの型情報リストのディクショナリです。
        /// </summary>
        /// <remarks>
        /// インデックス(object):画面ID
        /// インデックス(Type):ViewModelクラスの型情報
        /// インデックス(IEnumerable&lt;Type&gt;):ViewModelで使用するUseCaseクラスの型情報リスト
        /// インデックス(Type):クラスの型情報
        /// </remarks>
        internal static IReadOnlyDictionary<Type, IEnumerable<Type>> ViewModelESetupUseCaseTypeDictionary
        {
            // Each read walks DataLinkedToViewModel again and builds a new dictionary, so nothing
            // is cached between reads and every caller gets its own instance. A caller that does
            // many lookups in a row can keep one returned instance instead of reading the property
            // each time.
            get 
            {
                // Keys come from slot 1 (the view-model Type) and values from slot 2 (the use-case
                // Type array). ToDictionary throws ArgumentException if two rows name the same
                // view-model type. It throws ArgumentNullException if slot 1 holds something other
                // than a Type, because `as` then gives a null key. Either case makes every read
                // fail, not only the bad row. The WirelessNicEnableViewModel row has null in slot
                // 2, so its entry exists but its value is null rather than an empty list, and
                // enumerating it without a check would throw.
                return DataLinkedToViewModel.ToDictionary(
                    x => x[1] as Type, 
                    x => x[2] as IEnumerable<Type>);
            }
        }

        /// <summary>
        /// ViewModelに紐付くクラスのディクショナリです。
        /// </summary>
        internal static IReadOnlyDictionary<Type, Type> ViewModelRouteNavigatorTypeDictionary
        { 
            // Uses the same per-read projection over DataLinkedToViewModel as the use-case map,
            // but takes slot 3 as the value. That value is the navigator type paired with each
            // view-model type.
            get
            {
                // The CommonProductsDLCancelingViewModel and UniqueProductsDLCancelingViewModel
                // rows hold null in slot 3. Their keys still exist, so TryGetValue returns true
                // for them but yields null. Several view models share one navigator: the success
                // screens for targeted wireless and wired search, USB detection, CLS, IP search
                // and the network connection check all map to
                // Route.ConnectionSuccessRouteNavigator. This is allowed because only keys must be
                // distinct.
                return DataLinkedToViewModel.ToDictionary(
                    x => x[1] as Type,
                    x => x[3] as Type);
            }
        }

        /// <summary>
        /// ViewModelに紐付く画面IDのディクショナリです。
        /// </summary>
        internal static IReadOnlyDictionary<string, string> ViewModelNameScreenIdDictionary 
        { 
            // Maps a view-model class name to its screen ID string, so code that holds only a type
            // name can find the ID without the Type object.
            get
            {
                // The key is Type.Name, which has no namespace. Two view models with the same
                // simple name in different namespaces would collide and make ToDictionary throw.
                // The ?. turns a non-Type slot 1 into a null key, which ToDictionary also rejects.
                // Values need not be unique: PrinterInfoDLAfterCLSInductionNoContinueViewModel and
                // PrinterInfoDLAfterCLSInductionViewModel both give "2-5-6", so going back from an
                // ID to a name is not one-to-one.
                return DataLinkedToViewModel.ToDictionary(
                    x => (x[1] as Type)?.Name,
                    x => x[0]?.ToString());
            }
        }

        /// <summary>
        /// Popupに紐付くクラスのディクショナリです。
        /// </summary>
        public IReadOnlyDictionary<ViewModel.Properties.PopupType, Type> PopupTypeDictionary
        {
            // Builds the PopupType-to-view-type map that decides which popup view class goes with
            // each popup type. Like the other projections, it is rebuilt on every read.
            get
            {
                // The Where keeps only rows whose slot 1 is exactly a boxed PopupType, checked
                // with GetType() ==. A null slot, caught by ?., or a value of another enum type is
                // dropped instead of failing the unboxing cast that follows. After this filter the
                // (PopupType) cast cannot throw. Each PopupType must still appear once. Several
                // may share a view type: CommonDownloadError, UniqueDownloadError and PrinterInfoDownloadError all map
                // to DownloadErrorPopupView.
                return DataLinkedToPopup
                    .Where(x => x[1]?.GetType() == typeof(ViewModel.Properties.PopupType))
                    .ToDictionary(
                        x => (ViewModel.Properties.PopupType)x[1],
                        x => x[2] as Type);
            }
        }

        /// <summary>
        /// ポップアップタイプごとの画面IDを格納したディクショナリです。
        /// </summary>
        /// <remarks>
        /// キー: ポップアップタイプのインスタンス
        /// 値  : 画面ID
        /// </remarks>
        internal static IReadOnlyDictionary<object, string> PopupScreenIdDictionary
        { 
            // Gives the screen ID for a popup type, keyed by the boxed enum value itself as
            // object.
            get 
            {
                // Unlike PopupTypeDictionary there is no type filter, so every row's slot 1
                // becomes a key. A lookup with a plain enum argument still works, because a boxed
                // enum compares and hashes by value: PopupType.CommonEULA finds the "1-3-3" row. IDs
                // repeat across popups, for example the three SelectSsid* rows all give "2-7-2",
                // so an ID alone does not tell which popup it came from. A null slot 1 would throw
                // ArgumentNullException here, even though the filtered property skips such a row.
                return DataLinkedToPopup.ToDictionary(
                    x => x[1],
                    x => x[0]?.ToString());
            }
        }

        /// <summary>
        /// MessageBoxに紐付く定義クラスのディクショナリです。
        /// </summary>
        public IReadOnlyDictionary<ViewModel.Properties.MessageBoxType, Common.View.MessageBox.IMessageBoxInfo> MessageBoxTypeInfoDictonary
        {
            // Maps each MessageBoxType to the definition object built in DataLinkedToMessageBox,
            // which carries the message key, caption key, buttons and icon.
            get
            {
                // Applies the same exact-type filter as PopupTypeDictionary, here on
                // MessageBoxType, so rows of any other type are skipped before the cast. The value
                // uses `as`, so a slot 2 object that does not implement IMessageBoxInfo becomes a
                // null value instead of an exception. The dictionary is new on each read, but its
                // values are the same instances created once in the static row table, so every
                // read hands out the same definition objects.
                return DataLinkedToMessageBox
                    .Where(x => x[1]?.GetType() == typeof(ViewModel.Properties.MessageBoxType))
                    .ToDictionary(
                        x => (ViewModel.Properties.MessageBoxType)x[1],
                        x => x[2] as Common.View.MessageBox.IMessageBoxInfo);
            }
        }

        /// <summary>
        /// メッセージボックスタイプごとの画面IDを格納したディクショナリです。
        /// </summary>
        /// <remarks>
        /// キー: メッセージボックスタイプのインスタンス
        /// 値  : 画面ID
        /// </remarks>
        internal static IReadOnlyDictionary<object, string> MessageBoxScreenIdDictionary
        { 
            // Gives the screen ID for each message-box type, keyed by the boxed MessageBoxType. It
            // works like PopupScreenIdDictionary but over the message-box rows.
            get 
            {
                // There is no type filter, so every row contributes a key. A boxed key is matched
                // by value: MessageBoxType.DisagreeEULA gives "1-3-2". Each MessageBoxType may
                // appear only once, or ToDictionary throws on every read. Popup and message-box
                // IDs live in separate dictionaries, so the same ID text in both tables causes no
                // clash here.
                return DataLinkedToMessageBox.ToDictionary(
                    x => x[1],
                    x => x[0]?.ToString());
            }
        }

        /// <summary>
        /// 画面ごとのURL文字列を格納したディクショナリです。
        /// </summary>
        /// <remarks>
        /// キー  : 画面名
        /// 値    : 言語ごとのURL文字列ディクショナリ
        /// </remarks>
        public IReadOnlyDictionary<string, Dictionary<string, string>> UrlDictionary { get; } = new Dictionary<string, Dictionary<string, string>>()
        {
            #region CheckPowerSupplyViewModel
            {   "CheckPowerSupplyViewModel", 
                CheckPowerSupplyViewModelUrlDictionary
            },
            #endregion
            #region SearchFullPrinterSuccessViewModel
            {   "SearchFullPrinterSuccessViewModel", 
                SearchFullPrinterSuccessViewModelUrlDictionary
            },
            #endregion
            #region SearchWirelessPrinterSuccessViewModel
            {   "SearchWirelessPrinterSuccessViewModel", 
                SearchWirelessPrinterSuccessViewModelUrlDictionary
            },
            #endregion
            #region SearchWiredPrinterSuccessViewModel
            {   "SearchWiredPrinterSuccessViewModel", 
                SearchWiredPrinterSuccessViewModelUrlDictionary
            },
            #endregion
            #region InductionToTRLViewModel
            {   "InductionToTRLViewModel", 
                InductionToTRLViewModelUrlDictionary
            },
            #endregion
            #region NetworkTroubleShootGuide
            {   "NetworkTroubleShootGuide", 
                NetworkTroubleShootGuideUrlDictionary
            },
            #endregion
            #region WirelessConfirmConnectMethodSetup
            {   "WirelessConfirmConnectMethodSetup", 
                WirelessConfirmConnectMethodSetupUrlDictionary
            },
            #endregion
            #region USBConfirmConnectMethodSetup
            {   "USBConfirmConnectMethodSetup", 
                USBConfirmConnectMethodSetupUrlDictionary
            },
            #endregion
            #region WiredConfirmConnectMethodSetup
            {   "WiredConfirmConnectMethodSetup", 
                WiredConfirmConnectMethodSetupUrlDictionary
            },
            #endregion
            #region SearchWirelessPrinterFailViewModel
            {   "SearchWirelessPrinterFailViewModel", 
                SearchWirelessPrinterFailViewModelUrlDictionary
            },
            #endregion
            #region SearchWiredPrinterFailViewModel
            {   "SearchWiredPrinterFailViewModel", 
                SearchWiredPrinterFailViewModelUrlDictionary
            },
            #endregion
            #region SelectIFForUniqueProductsViewModel
            {   "SelectIFForUniqueProductsViewModel", 
                SelectIFForUniqueProductsViewModelUrlDictionary
            },
            #endregion
            #region SelectIFForCommonProductsViewModel
            {   "SelectIFForCommonProductsViewModel", 
                SelectIFForCommonProductsViewModelUrlDictionary
            },
            #endregion
            #region SelectIFForWirelessViewModel
            {   "SelectIFForWirelessViewModel", 
                SelectIFForWirelessViewModelUrlDictionary
            },
            #endregion
            #region WaitConnectUSBViewModel
            {   "WaitConnectUSBViewModel", 
                WaitConnectUSBViewModelUrlDictionary
            },
            #endregion
            #region RecommendOpenUSBWebManual
            {   "RecommendOpenUSBWebManual", 
                RecommendOpenUSBWebManualUrlDictionary
            },
            #endregion
            #region WebTRLManualWithBackButtonViewModel
            {   "WebTRLManualWithBackButtonViewModel", 
                WebTRLManualWithBackButtonViewModelUrlDictionary
            },
            #endregion
            #region WebTRLWiredViewModel
            {   "WebTRLWiredViewModel", 
                WebTRLWiredViewModelUrlDictionary
            },
            #endregion
            #region InputIPAddressViewModel
            {   "InputIPAddressViewModel", 
                InputIPAddressViewModelUrlDictionary
            },
            #endregion
            #region SearchWithIPFail
            {   "SearchWithIPFail", 
                SearchWithIPFailUrlDictionary
            },
            #endregion
            #region SearchWithIPFail_UnsupportDevice
            {   "SearchWithIPFail_UnsupportDevice", 
                SearchWithIPFail_UnsupportDeviceUrlDictionary
            },
            #endregion
            #region WebTRLCLSViewModel
            {   "WebTRLCLSViewModel", 
                WebTRLCLSViewModelUrlDictionary
            },
            #endregion
            #region WebTRLManualViewModel
            {   "WebTRLManualViewModel", 
                WebTRLManualViewModelUrlDictionary
            },
            #endregion
            #region ClSConfirmConnectMethodSetup
            {   "ClSConfirmConnectMethodSetup", 
                ClSConfirmConnectMethodSetupUrlDictionary
            },
            #endregion
            #region ClSConfirmConnectContinueSetup
            {   "ClSConfirmConnectContinueSetup", 
                ClSConfirmConnectContinueSetupUrlDictionary
            },
            #endregion
        };
        #region 画面ごとのURLディクショナリ
        /// <summary>
        /// These per-screen tables back UrlDictionary just above it. Each one maps 29 culture names
        /// to an eight-character help-page code, and the codes are used exactly as written. Static
        /// auto-property initializers run before any instance is built, so the instance-level
        /// UrlDictionary initializer always finds these tables already filled. Keys use the default
        /// ordinal, case-sensitive comparer: "ja-JP" matches but "ja-jp" does not, and a culture
        /// outside these 29 has no entry. A key repeated inside any of these initializers, or in
        /// UrlDictionary, makes Add throw during type setup. This table's codes appear in no other
        /// table.
        /// </summary>
        public static Dictionary<string, string> CheckPowerSupplyViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "5WxDV5to"},
            {"en-US",   "E6ad7xOp"},
            {"fr-FR",   "uHVeiKez"},
            {"it-IT",   "S6dHppmj"},
            {"de-DE",   "2SDEaD48"},
            {"es-ES",   "ILZ1iNXm"},
            {"zh-CN",   "ICPvpgkm"},
            {"ko-KR",   "xClE6FAA"},
            {"zh-TW",   "gaSxV6lz"},
            {"ru-RU",   "Xc0pC3tO"},
            {"pl-PL",   "2W54si6S"},
            {"nl-NL",   "aYL3s355"},
            {"nb-NO",   "Uh5wZydT"},
            {"sv-SE",   "JHl5Ummx"},
            {"da-DK",   "iqB1BVav"},
            {"fi-FI",   "2W9IebNY"},
            {"cs-CZ",   "QpS371Fr"},
            {"hu-HU",   "ZmO3xAf6"},
            {"pt-BR",   "eYRaLLAq"},
            {"tr-TR",   "jDHcdO3O"},
            {"ar-SA",   "G2putBPq"},
            {"th-TH",   "BpeRul06"},
            {"ms-MY",   "2roYq1AP"},
            {"eu-ES",   "maRtXm6f"},
            {"vi-VN",   "eoCoxLyj"},
            {"ca-ES",   "UKQz88fs"},
            {"sk-SK",   "9yzbQrGn"},
            {"uk-UA",   "NEz7LlKn"},
            {"he-IL",   "Ml5Mdx7i"}
        };
        /// <summary>
        /// Holds the same codes as the wireless and wired success tables below, but in a separate
        /// Dictionary instance. Changing one culture's code here leaves the other two unchanged. A
        /// change meant for all three success screens therefore has to be made in each table.
        /// </summary>
        public static Dictionary<string, string> SearchFullPrinterSuccessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "SxcWVg4G"},
            {"en-US",   "jkUTsQc7"},
            {"fr-FR",   "x8e8xRqK"},
            {"it-IT",   "E1cZOxWd"},
            {"de-DE",   "l7qGdjYy"},
            {"es-ES",   "OVARtLNf"},
            {"zh-CN",   "1iOgmb4G"},
            {"ko-KR",   "7zNEAKbX"},
            {"zh-TW",   "hMXqTa8R"},
            {"ru-RU",   "g9sldlNg"},
            {"pl-PL",   "apu1hFwl"},
            {"nl-NL",   "vfPhTHbz"},
            {"nb-NO",   "kr2JkHay"},
            {"sv-SE",   "1KYNw33r"},
            {"da-DK",   "WBVN4cOg"},
            {"fi-FI",   "PrxjizF2"},
            {"cs-CZ",   "FmtKXy7Z"},
            {"hu-HU",   "2T94dvgD"},
            {"pt-BR",   "VSeVZbM9"},
            {"tr-TR",   "Lr68aBES"},
            {"ar-SA",   "GJZZESBG"},
            {"th-TH",   "ZfZIhkNq"},
            {"ms-MY",   "uCO4dZY5"},
            {"eu-ES",   "v9xJ2Ysq"},
            {"vi-VN",   "Y9g0RpvF"},
            {"ca-ES",   "xfO3UNOV"},
            {"sk-SK",   "KrBw6ObF"},
            {"uk-UA",   "RX0nJvGc"},
            {"he-IL",   "M4A7YQsI"}
        };
        /// <summary>
        /// Holds the wireless-search success screen's codes, the same as the full-search and
        /// wired-search tables. The getter returns the live, mutable Dictionary that UrlDictionary
        /// also holds by reference. Any Add or assignment made through this public property is
        /// therefore also seen by lookups through UrlDictionary.
        /// </summary>
        public static Dictionary<string, string> SearchWirelessPrinterSuccessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "SxcWVg4G"},
            {"en-US",   "jkUTsQc7"},
            {"fr-FR",   "x8e8xRqK"},
            {"it-IT",   "E1cZOxWd"},
            {"de-DE",   "l7qGdjYy"},
            {"es-ES",   "OVARtLNf"},
            {"zh-CN",   "1iOgmb4G"},
            {"ko-KR",   "7zNEAKbX"},
            {"zh-TW",   "hMXqTa8R"},
            {"ru-RU",   "g9sldlNg"},
            {"pl-PL",   "apu1hFwl"},
            {"nl-NL",   "vfPhTHbz"},
            {"nb-NO",   "kr2JkHay"},
            {"sv-SE",   "1KYNw33r"},
            {"da-DK",   "WBVN4cOg"},
            {"fi-FI",   "PrxjizF2"},
            {"cs-CZ",   "FmtKXy7Z"},
            {"hu-HU",   "2T94dvgD"},
            {"pt-BR",   "VSeVZbM9"},
            {"tr-TR",   "Lr68aBES"},
            {"ar-SA",   "GJZZESBG"},
            {"th-TH",   "ZfZIhkNq"},
            {"ms-MY",   "uCO4dZY5"},
            {"eu-ES",   "v9xJ2Ysq"},
            {"vi-VN",   "Y9g0RpvF"},
            {"ca-ES",   "xfO3UNOV"},
            {"sk-SK",   "KrBw6ObF"},
            {"uk-UA",   "RX0nJvGc"},
            {"he-IL",   "M4A7YQsI"}
        };
        /// <summary>
        /// Holds the wired-search success codes, the same as the other two success tables. Its
        /// UrlDictionary key is the exact text of the view-model class name, the same form that
        /// ViewModelNameScreenIdDictionary uses for its keys.
        /// </summary>
        public static Dictionary<string, string> SearchWiredPrinterSuccessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "SxcWVg4G"},
            {"en-US",   "jkUTsQc7"},
            {"fr-FR",   "x8e8xRqK"},
            {"it-IT",   "E1cZOxWd"},
            {"de-DE",   "l7qGdjYy"},
            {"es-ES",   "OVARtLNf"},
            {"zh-CN",   "1iOgmb4G"},
            {"ko-KR",   "7zNEAKbX"},
            {"zh-TW",   "hMXqTa8R"},
            {"ru-RU",   "g9sldlNg"},
            {"pl-PL",   "apu1hFwl"},
            {"nl-NL",   "vfPhTHbz"},
            {"nb-NO",   "kr2JkHay"},
            {"sv-SE",   "1KYNw33r"},
            {"da-DK",   "WBVN4cOg"},
            {"fi-FI",   "PrxjizF2"},
            {"cs-CZ",   "FmtKXy7Z"},
            {"hu-HU",   "2T94dvgD"},
            {"pt-BR",   "VSeVZbM9"},
            {"tr-TR",   "Lr68aBES"},
            {"ar-SA",   "GJZZESBG"},
            {"th-TH",   "ZfZIhkNq"},
            {"ms-MY",   "uCO4dZY5"},
            {"eu-ES",   "v9xJ2Ysq"},
            {"vi-VN",   "Y9g0RpvF"},
            {"ca-ES",   "xfO3UNOV"},
            {"sk-SK",   "KrBw6ObF"},
            {"uk-UA",   "RX0nJvGc"},
            {"he-IL",   "M4A7YQsI"}
        };
        /// <summary>
        /// Holds the codes for the TRL induction screen. The same 29 pairs appear in the
        /// NetworkTroubleShootGuide, SearchWirelessPrinterFail, SearchWiredPrinterFail and
        /// RecommendOpenUSBWebManual tables. Those five screens therefore resolve to the same code
        /// for each culture, while the data is stored five times.
        /// </summary>
        public static Dictionary<string, string> InductionToTRLViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "KRC3I7Zx"},
            {"en-US",   "5RaYvOCQ"},
            {"fr-FR",   "TtgLLQrR"},
            {"it-IT",   "7GzdQlGv"},
            {"de-DE",   "zLeVrnvp"},
            {"es-ES",   "CtQufzZ6"},
            {"zh-CN",   "HlwWZLnC"},
            {"ko-KR",   "fa1FsdQQ"},
            {"zh-TW",   "xBr56hsL"},
            {"ru-RU",   "2YxPvyQQ"},
            {"pl-PL",   "ilH3SskV"},
            {"nl-NL",   "jcpbWYC6"},
            {"nb-NO",   "2hnhUP6G"},
            {"sv-SE",   "gxPYuq0r"},
            {"da-DK",   "qfQycSxa"},
            {"fi-FI",   "xvhenDi8"},
            {"cs-CZ",   "azt9AqRh"},
            {"hu-HU",   "hMFmIrTt"},
            {"pt-BR",   "fGavtRxb"},
            {"tr-TR",   "MGVXTZBb"},
            {"ar-SA",   "YjnUhlDp"},
            {"th-TH",   "RtaAhEHf"},
            {"ms-MY",   "qJfivNhv"},
            {"eu-ES",   "5Tv5YiEB"},
            {"vi-VN",   "J5zTbdKS"},
            {"ca-ES",   "0eLwSADN"},
            {"sk-SK",   "unJoevWk"},
            {"uk-UA",   "rRBpQTGC"},
            {"he-IL",   "qAZet0wC"}
        };
        /// <summary>
        /// Keyed in UrlDictionary as "NetworkTroubleShootGuide", which is not a view-model class
        /// name. A lookup must use that exact string rather than a type name. Its content matches
        /// InductionToTRLViewModelUrlDictionary.
        /// </summary>
        public static Dictionary<string, string> NetworkTroubleShootGuideUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "KRC3I7Zx"},
            {"en-US",   "5RaYvOCQ"},
            {"fr-FR",   "TtgLLQrR"},
            {"it-IT",   "7GzdQlGv"},
            {"de-DE",   "zLeVrnvp"},
            {"es-ES",   "CtQufzZ6"},
            {"zh-CN",   "HlwWZLnC"},
            {"ko-KR",   "fa1FsdQQ"},
            {"zh-TW",   "xBr56hsL"},
            {"ru-RU",   "2YxPvyQQ"},
            {"pl-PL",   "ilH3SskV"},
            {"nl-NL",   "jcpbWYC6"},
            {"nb-NO",   "2hnhUP6G"},
            {"sv-SE",   "gxPYuq0r"},
            {"da-DK",   "qfQycSxa"},
            {"fi-FI",   "xvhenDi8"},
            {"cs-CZ",   "azt9AqRh"},
            {"hu-HU",   "hMFmIrTt"},
            {"pt-BR",   "fGavtRxb"},
            {"tr-TR",   "MGVXTZBb"},
            {"ar-SA",   "YjnUhlDp"},
            {"th-TH",   "RtaAhEHf"},
            {"ms-MY",   "qJfivNhv"},
            {"eu-ES",   "5Tv5YiEB"},
            {"vi-VN",   "J5zTbdKS"},
            {"ca-ES",   "0eLwSADN"},
            {"sk-SK",   "unJoevWk"},
            {"uk-UA",   "rRBpQTGC"},
            {"he-IL",   "qAZet0wC"}
        };
        /// <summary>
        /// First of the confirm-connect-method tables. The wireless, USB and wired variants, the
        /// three SelectIF tables and both ClS tables all carry this same code set. Its key
        /// "WirelessConfirmConnectMethodSetup" is not a view-model class name and differs from the
        /// PopupType member WirelessConfirmConnectMethod by its "Setup" suffix.
        /// </summary>
        public static Dictionary<string, string> WirelessConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        /// <summary>
        /// Holds the USB confirm-method codes, the same as the wireless table. Each of the seven
        /// tables that share these codes is its own instance. A culture added to one of them is
        /// absent from the others until it is added there too.
        /// </summary>
        public static Dictionary<string, string> USBConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        /// <summary>
        /// Holds the wired confirm-method codes, with the same content and the same
        /// separate-instance rule as the wireless and USB tables. The key text ends in "Setup"
        /// while PopupType.WiredConfirmConnectMethod does not. The enum member's name therefore
        /// does not match this key as it stands.
        /// </summary>
        public static Dictionary<string, string> WiredConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        /// <summary>
        /// Holds the codes for the wireless search-failure screen, the same set as the TRL
        /// induction table. Its UrlDictionary key is the exact class name
        /// SearchWirelessPrinterFailViewModel, which is screen "2-4-1" in DataLinkedToViewModel.
        /// </summary>
        public static Dictionary<string, string> SearchWirelessPrinterFailViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "KRC3I7Zx"},
            {"en-US",   "5RaYvOCQ"},
            {"fr-FR",   "TtgLLQrR"},
            {"it-IT",   "7GzdQlGv"},
            {"de-DE",   "zLeVrnvp"},
            {"es-ES",   "CtQufzZ6"},
            {"zh-CN",   "HlwWZLnC"},
            {"ko-KR",   "fa1FsdQQ"},
            {"zh-TW",   "xBr56hsL"},
            {"ru-RU",   "2YxPvyQQ"},
            {"pl-PL",   "ilH3SskV"},
            {"nl-NL",   "jcpbWYC6"},
            {"nb-NO",   "2hnhUP6G"},
            {"sv-SE",   "gxPYuq0r"},
            {"da-DK",   "qfQycSxa"},
            {"fi-FI",   "xvhenDi8"},
            {"cs-CZ",   "azt9AqRh"},
            {"hu-HU",   "hMFmIrTt"},
            {"pt-BR",   "fGavtRxb"},
            {"tr-TR",   "MGVXTZBb"},
            {"ar-SA",   "YjnUhlDp"},
            {"th-TH",   "RtaAhEHf"},
            {"ms-MY",   "qJfivNhv"},
            {"eu-ES",   "5Tv5YiEB"},
            {"vi-VN",   "J5zTbdKS"},
            {"ca-ES",   "0eLwSADN"},
            {"sk-SK",   "unJoevWk"},
            {"uk-UA",   "rRBpQTGC"},
            {"he-IL",   "qAZet0wC"}
        };
        /// <summary>
        /// Holds the wired search-failure codes, the same as the wireless failure table. Because
        /// the two are kept in separate instances, editing only one table would let the two screens
        /// point at different codes.
        /// </summary>
        public static Dictionary<string, string> SearchWiredPrinterFailViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "KRC3I7Zx"},
            {"en-US",   "5RaYvOCQ"},
            {"fr-FR",   "TtgLLQrR"},
            {"it-IT",   "7GzdQlGv"},
            {"de-DE",   "zLeVrnvp"},
            {"es-ES",   "CtQufzZ6"},
            {"zh-CN",   "HlwWZLnC"},
            {"ko-KR",   "fa1FsdQQ"},
            {"zh-TW",   "xBr56hsL"},
            {"ru-RU",   "2YxPvyQQ"},
            {"pl-PL",   "ilH3SskV"},
            {"nl-NL",   "jcpbWYC6"},
            {"nb-NO",   "2hnhUP6G"},
            {"sv-SE",   "gxPYuq0r"},
            {"da-DK",   "qfQycSxa"},
            {"fi-FI",   "xvhenDi8"},
            {"cs-CZ",   "azt9AqRh"},
            {"hu-HU",   "hMFmIrTt"},
            {"pt-BR",   "fGavtRxb"},
            {"tr-TR",   "MGVXTZBb"},
            {"ar-SA",   "YjnUhlDp"},
            {"th-TH",   "RtaAhEHf"},
            {"ms-MY",   "qJfivNhv"},
            {"eu-ES",   "5Tv5YiEB"},
            {"vi-VN",   "J5zTbdKS"},
            {"ca-ES",   "0eLwSADN"},
            {"sk-SK",   "unJoevWk"},
            {"uk-UA",   "rRBpQTGC"},
            {"he-IL",   "qAZet0wC"}
        };
        /// <summary>
        /// Holds the codes for the interface-selection screen for unique products. This is the same
        /// set as the confirm-method tables. Its key is the view-model class name, which is screen
        /// "2-5-1" in the view-model table.
        /// </summary>
        public static Dictionary<string, string> SelectIFForUniqueProductsViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        /// <summary>
        /// Holds the codes for interface selection for common products, screen "2-5-2" in the
        /// view-model table. They are the same codes as the unique-products table.
        /// </summary>
        public static Dictionary<string, string> SelectIFForCommonProductsViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        /// <summary>
        /// Holds the codes for interface selection for wireless, screen "2-5-3". They are the same
        /// codes again, so the three SelectIF screens share one code per culture unless one table
        /// is changed on its own.
        /// </summary>
        public static Dictionary<string, string> SelectIFForWirelessViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        /// <summary>
        /// Holds the codes for the wait-for-USB-connection screen, "2-6-1". This set appears in no
        /// other table.
        /// </summary>
        public static Dictionary<string, string> WaitConnectUSBViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "AFO2ZsuZ"},
            {"en-US",   "d0MILV9l"},
            {"fr-FR",   "CDEu2T5a"},
            {"it-IT",   "AsvtgCZL"},
            {"de-DE",   "o0lOfxI6"},
            {"es-ES",   "RYmQS1Sp"},
            {"zh-CN",   "6Vey5IhM"},
            {"ko-KR",   "BJhptmu1"},
            {"zh-TW",   "29MYKsgV"},
            {"ru-RU",   "Wi1g9A64"},
            {"pl-PL",   "2gd7xV0I"},
            {"nl-NL",   "xm3y7lBs"},
            {"nb-NO",   "qHU9E1SP"},
            {"sv-SE",   "kDzoxAhi"},
            {"da-DK",   "A3pQVB7J"},
            {"fi-FI",   "nacYxeon"},
            {"cs-CZ",   "Z9lp63Ci"},
            {"hu-HU",   "bA4qJLT8"},
            {"pt-BR",   "aYEKtyRo"},
            {"tr-TR",   "SFdb0bio"},
            {"ar-SA",   "TdXGgOaM"},
            {"th-TH",   "RjkkId0w"},
            {"ms-MY",   "HZJpfOfz"},
            {"eu-ES",   "8fKsQIFD"},
            {"vi-VN",   "3gxBU91Q"},
            {"ca-ES",   "Dj83invZ"},
            {"sk-SK",   "6SpaSw3Y"},
            {"uk-UA",   "FZ8Yod81"},
            {"he-IL",   "nTca3IJz"}
        };
        /// <summary>
        /// Keyed "RecommendOpenUSBWebManual", which is not a view-model class name. Its codes equal
        /// the TRL induction set, so for each culture it gives the same code as the network failure
        /// screens.
        /// </summary>
        public static Dictionary<string, string> RecommendOpenUSBWebManualUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "KRC3I7Zx"},
            {"en-US",   "5RaYvOCQ"},
            {"fr-FR",   "TtgLLQrR"},
            {"it-IT",   "7GzdQlGv"},
            {"de-DE",   "zLeVrnvp"},
            {"es-ES",   "CtQufzZ6"},
            {"zh-CN",   "HlwWZLnC"},
            {"ko-KR",   "fa1FsdQQ"},
            {"zh-TW",   "xBr56hsL"},
            {"ru-RU",   "2YxPvyQQ"},
            {"pl-PL",   "ilH3SskV"},
            {"nl-NL",   "jcpbWYC6"},
            {"nb-NO",   "2hnhUP6G"},
            {"sv-SE",   "gxPYuq0r"},
            {"da-DK",   "qfQycSxa"},
            {"fi-FI",   "xvhenDi8"},
            {"cs-CZ",   "azt9AqRh"},
            {"hu-HU",   "hMFmIrTt"},
            {"pt-BR",   "fGavtRxb"},
            {"tr-TR",   "MGVXTZBb"},
            {"ar-SA",   "YjnUhlDp"},
            {"th-TH",   "RtaAhEHf"},
            {"ms-MY",   "qJfivNhv"},
            {"eu-ES",   "5Tv5YiEB"},
            {"vi-VN",   "J5zTbdKS"},
            {"ca-ES",   "0eLwSADN"},
            {"sk-SK",   "unJoevWk"},
            {"uk-UA",   "rRBpQTGC"},
            {"he-IL",   "qAZet0wC"}
        };
        /// <summary>
        /// Holds the codes for WebTRLManualWithBackButtonViewModel, "2-8-5". They differ from
        /// WebTRLManualViewModelUrlDictionary even though both view models use
        /// Route.WebTRLManualRouteNavigator. Sharing a navigator therefore does not mean sharing
        /// help codes.
        /// </summary>
        public static Dictionary<string, string> WebTRLManualWithBackButtonViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "lTIU7Zqf"},
            {"en-US",   "s4IvYlWV"},
            {"fr-FR",   "UZyTIDdr"},
            {"it-IT",   "qvgfkLur"},
            {"de-DE",   "A0Osh5xm"},
            {"es-ES",   "s6hqCmnQ"},
            {"zh-CN",   "IB0nfof7"},
            {"ko-KR",   "i3ymDmrn"},
            {"zh-TW",   "jTXubTOu"},
            {"ru-RU",   "KSEUaBt4"},
            {"pl-PL",   "TcjvuefJ"},
            {"nl-NL",   "C2rf3coB"},
            {"nb-NO",   "ja0o82mF"},
            {"sv-SE",   "gz68o5En"},
            {"da-DK",   "MC6H3JUs"},
            {"fi-FI",   "BfgjQh6i"},
            {"cs-CZ",   "sT4goMxi"},
            {"hu-HU",   "8X3A42Mo"},
            {"pt-BR",   "r1wcUzZj"},
            {"tr-TR",   "ySrzCokw"},
            {"ar-SA",   "Q1nt6FM8"},
            {"th-TH",   "pFIuguuS"},
            {"ms-MY",   "7Nba2USm"},
            {"eu-ES",   "EAFdyWV7"},
            {"vi-VN",   "wRP4WX8T"},
            {"ca-ES",   "WHoRjIi1"},
            {"sk-SK",   "llxoB9Y7"},
            {"uk-UA",   "Moqb1G7X"},
            {"he-IL",   "GevNAFbT"}
        };
        /// <summary>
        /// Holds the codes for WebTRLWiredViewModel, "2-8-6". This set is used by no other table.
        /// </summary>
        public static Dictionary<string, string> WebTRLWiredViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "bsnZbS0L"},
            {"en-US",   "ZW7avzzY"},
            {"fr-FR",   "YCgXEOyL"},
            {"it-IT",   "SpztqLWz"},
            {"de-DE",   "KKnx0Iwx"},
            {"es-ES",   "Z1l5qjIr"},
            {"zh-CN",   "EY9WcWC2"},
            {"ko-KR",   "QDTrCiRQ"},
            {"zh-TW",   "81V1tWvH"},
            {"ru-RU",   "SQXAmQGz"},
            {"pl-PL",   "5u2VgF5m"},
            {"nl-NL",   "X1dAGJEM"},
            {"nb-NO",   "BEM7nnA1"},
            {"sv-SE",   "C6c3o9xl"},
            {"da-DK",   "D6j8GFhS"},
            {"fi-FI",   "jjfahyrF"},
            {"cs-CZ",   "WjqI51HP"},
            {"hu-HU",   "RyOBQRcV"},
            {"pt-BR",   "8YtLp09U"},
            {"tr-TR",   "SntNaB65"},
            {"ar-SA",   "B09om8io"},
            {"th-TH",   "hCDRGuqx"},
            {"ms-MY",   "BmncBkVQ"},
            {"eu-ES",   "QJw1Gc1M"},
            {"vi-VN",   "LfMwYZH3"},
            {"ca-ES",   "d93JUqxb"},
            {"sk-SK",   "rxAG2XED"},
            {"uk-UA",   "qry16hnm"},
            {"he-IL",   "hEoyFoY2"}
        };
        /// <summary>
        /// Holds the codes for WebTRLCLSViewModel, "2-8-3". This set is used by no other table. The
        /// view model shares Route.SearchCLSBackgroundRouteNavigator with
        /// WCKeyPushInstructionViewModel, which has no UrlDictionary key of its own.
        /// </summary>
        public static Dictionary<string, string> WebTRLCLSViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "xtoKvQiR"},
            {"en-US",   "URntM7xM"},
            {"fr-FR",   "q3mWJJjX"},
            {"it-IT",   "ojL5Cdo1"},
            {"de-DE",   "FYdIQJ4K"},
            {"es-ES",   "qPz2sOD2"},
            {"zh-CN",   "E6Y9PoBN"},
            {"ko-KR",   "U4jzQJUu"},
            {"zh-TW",   "HegZXdDF"},
            {"ru-RU",   "pgPMNRr8"},
            {"pl-PL",   "307gOzHn"},
            {"nl-NL",   "WsOdandv"},
            {"nb-NO",   "iTSlDwHi"},
            {"sv-SE",   "SuF9qA3F"},
            {"da-DK",   "UjwgielC"},
            {"fi-FI",   "G1JnmFWq"},
            {"cs-CZ",   "QqSVFJoA"},
            {"hu-HU",   "Hz7QbkaD"},
            {"pt-BR",   "aRIw5oI3"},
            {"tr-TR",   "5LCZkdtY"},
            {"ar-SA",   "avaQDy6n"},
            {"th-TH",   "MSXPRXDY"},
            {"ms-MY",   "OvzVDobh"},
            {"eu-ES",   "jleuFg7R"},
            {"vi-VN",   "dZIBQ5WK"},
            {"ca-ES",   "ZfBMQhBQ"},
            {"sk-SK",   "uoLa6tMs"},
            {"uk-UA",   "tnH0ynnL"},
            {"he-IL",   "LhdwgCE2"}
        };
        /// <summary>
        /// Holds the codes for WebTRLManualViewModel, "2-8-4". They are distinct from the
        /// with-back-button variant above.
        /// </summary>
        public static Dictionary<string, string> WebTRLManualViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "GeG5l83b"},
            {"en-US",   "XI3ToocP"},
            {"fr-FR",   "EVVF8gaA"},
            {"it-IT",   "r4W9mzw7"},
            {"de-DE",   "mJYduVQn"},
            {"es-ES",   "NLS3ldhZ"},
            {"zh-CN",   "QULigauY"},
            {"ko-KR",   "3Qgt6ngP"},
            {"zh-TW",   "ZvTNwaxL"},
            {"ru-RU",   "wrMgVLUc"},
            {"pl-PL",   "EagNGZvP"},
            {"nl-NL",   "DoNcqb5j"},
            {"nb-NO",   "4mCNVqmJ"},
            {"sv-SE",   "cJUeCfd8"},
            {"da-DK",   "yFMBSswt"},
            {"fi-FI",   "y43N3uTx"},
            {"cs-CZ",   "uQJg734Y"},
            {"hu-HU",   "cySRiNnF"},
            {"pt-BR",   "2dV5clFg"},
            {"tr-TR",   "hJld6Qkd"},
            {"ar-SA",   "UiSbarIy"},
            {"th-TH",   "NqLVocHP"},
            {"ms-MY",   "jQktRk7p"},
            {"eu-ES",   "aKIBatBF"},
            {"vi-VN",   "25F3HUX5"},
            {"ca-ES",   "u1oGMpVv"},
            {"sk-SK",   "RekzDQZ7"},
            {"uk-UA",   "AH8esOJi"},
            {"he-IL",   "LH75n4C2"}
        };
        /// <summary>
        /// Holds the codes for InputIPAddressViewModel, "2-9-1". This set is used by no other
        /// table.
        /// </summary>
        public static Dictionary<string, string> InputIPAddressViewModelUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "RAxsIHh3"},
            {"en-US",   "3Lijz4hU"},
            {"fr-FR",   "vRrjAzv5"},
            {"it-IT",   "PyrmW7kA"},
            {"de-DE",   "Ir0GjKwr"},
            {"es-ES",   "ieY35hMJ"},
            {"zh-CN",   "Uupr65Th"},
            {"ko-KR",   "jkBoQUrv"},
            {"zh-TW",   "exG5V8E3"},
            {"ru-RU",   "kI8iL7vb"},
            {"pl-PL",   "W6n9TKsW"},
            {"nl-NL",   "sMA2ooyw"},
            {"nb-NO",   "lXStwuS4"},
            {"sv-SE",   "aU3OAIfs"},
            {"da-DK",   "sq1HVNmT"},
            {"fi-FI",   "TaK96rV5"},
            {"cs-CZ",   "CsvXEnRw"},
            {"hu-HU",   "IDAc4Gp9"},
            {"pt-BR",   "mejLLEPK"},
            {"tr-TR",   "asoaUyEn"},
            {"ar-SA",   "XT70715R"},
            {"th-TH",   "HWnzxgFZ"},
            {"ms-MY",   "9vMyMmW2"},
            {"eu-ES",   "H6UUux6v"},
            {"vi-VN",   "Hs7LVcAn"},
            {"ca-ES",   "NW4iDuen"},
            {"sk-SK",   "2Sz4dLvx"},
            {"uk-UA",   "R4rgtAne"},
            {"he-IL",   "qzWZeofv"}
        };
        /// <summary>
        /// Keyed "SearchWithIPFail", which is not a view-model class name. It has its own code set,
        /// separate from the unsupported-device table that follows.
        /// </summary>
        public static Dictionary<string, string> SearchWithIPFailUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "PJsvUwyv"},
            {"en-US",   "5HiyqJcJ"},
            {"fr-FR",   "3h0EzAu9"},
            {"it-IT",   "UNKb1eEZ"},
            {"de-DE",   "raWe0vIU"},
            {"es-ES",   "iLMvCKiG"},
            {"zh-CN",   "MttHDC7C"},
            {"ko-KR",   "LQ2iiTVM"},
            {"zh-TW",   "pHZrxglH"},
            {"ru-RU",   "p5vCvljm"},
            {"pl-PL",   "hrMlAP7v"},
            {"nl-NL",   "rEz5e7GM"},
            {"nb-NO",   "BLthiopb"},
            {"sv-SE",   "Nbxzr6rd"},
            {"da-DK",   "IM8NwVbA"},
            {"fi-FI",   "OqLOVwE3"},
            {"cs-CZ",   "xYL5dzz0"},
            {"hu-HU",   "FbZ7EUKK"},
            {"pt-BR",   "6AhwjDMx"},
            {"tr-TR",   "yHNuU9Tz"},
            {"ar-SA",   "4uriknPL"},
            {"th-TH",   "vx2n2feG"},
            {"ms-MY",   "h5XOHr9J"},
            {"eu-ES",   "3pqwhUDr"},
            {"vi-VN",   "lduhNIBo"},
            {"ca-ES",   "g2gfZuLm"},
            {"sk-SK",   "hl9Ilr3e"},
            {"uk-UA",   "q8cLCY2N"},
            {"he-IL",   "HgiiWb7U"}
        };
        /// <summary>
        /// Keyed "SearchWithIPFail_UnsupportDevice". The underscore is part of the key, so a lookup
        /// must match it exactly under the case-sensitive comparer.
        /// </summary>
        public static Dictionary<string, string> SearchWithIPFail_UnsupportDeviceUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "rItW5me2"},
            {"en-US",   "QZ8eJsef"},
            {"fr-FR",   "qwaD6Df6"},
            {"it-IT",   "TUfbqgs2"},
            {"de-DE",   "ew8IZxMX"},
            {"es-ES",   "nnpGomRJ"},
            {"zh-CN",   "RC1tIjlD"},
            {"ko-KR",   "O12PIMNp"},
            {"zh-TW",   "aIh6UhAK"},
            {"ru-RU",   "FwOUQTUt"},
            {"pl-PL",   "M7IN81TN"},
            {"nl-NL",   "4U1CcLNY"},
            {"nb-NO",   "SuarrZBe"},
            {"sv-SE",   "4r3VfVfM"},
            {"da-DK",   "N7snEkOU"},
            {"fi-FI",   "I5dmPRsC"},
            {"cs-CZ",   "gwu3JwyK"},
            {"hu-HU",   "I0u4O3pi"},
            {"pt-BR",   "nLnMBDCJ"},
            {"tr-TR",   "MfrzA9Du"},
            {"ar-SA",   "N2zUUGhg"},
            {"th-TH",   "74AHeF5t"},
            {"ms-MY",   "1nu7SA5q"},
            {"eu-ES",   "it3xW4z8"},
            {"vi-VN",   "PGDePILi"},
            {"ca-ES",   "u1HEoyzj"},
            {"sk-SK",   "y49tLEZb"},
            {"uk-UA",   "ET0iC5TB"},
            {"he-IL",   "9MMCuWmp"}
        };
        /// <summary>
        /// Keyed "ClSConfirmConnectMethodSetup" with a lower-case l, while the view models and
        /// PopupType members write "CLS". The comparer is case-sensitive, so any lookup must use
        /// this exact casing. Its content matches the other confirm-method tables.
        /// </summary>
        public static Dictionary<string, string> ClSConfirmConnectMethodSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        /// <summary>
        /// Keyed "ClSConfirmConnectContinueSetup" with the same casing as the method-setup key. Its
        /// content is identical to that table and to the other confirm tables.
        /// </summary>
        public static Dictionary<string, string> ClSConfirmConnectContinueSetupUrlDictionary { get; } = new Dictionary<string, string>
        {
            {"ja-JP",   "cpeKb3aS"},
            {"en-US",   "Mk4AOO4k"},
            {"fr-FR",   "VW6djQNZ"},
            {"it-IT",   "bzlnUMNj"},
            {"de-DE",   "OIZG56kE"},
            {"es-ES",   "fK5K23Ch"},
            {"zh-CN",   "rirpyzVb"},
            {"ko-KR",   "CUfBIQQn"},
            {"zh-TW",   "4Hf9tCfF"},
            {"ru-RU",   "1V37wtm9"},
            {"pl-PL",   "EdriQILO"},
            {"nl-NL",   "9ioAdvra"},
            {"nb-NO",   "N3QfRB52"},
            {"sv-SE",   "mIYzJqk2"},
            {"da-DK",   "JSXO4Gt8"},
            {"fi-FI",   "Esakyrmk"},
            {"cs-CZ",   "zbmns72I"},
            {"hu-HU",   "JI02KdsY"},
            {"pt-BR",   "hDwJWAtn"},
            {"tr-TR",   "piX4aBci"},
            {"ar-SA",   "Zi0pYBJe"},
            {"th-TH",   "fgpiZePL"},
            {"ms-MY",   "15O7IZpf"},
            {"eu-ES",   "voVUEXQG"},
            {"vi-VN",   "y5LiEabn"},
            {"ca-ES",   "j6uEfMtj"},
            {"sk-SK",   "t5M1n8PW"},
            {"uk-UA",   "98NpyMRg"},
            {"he-IL",   "8ISQBBdF"}
        };
        #endregion


        /// <summary>
        /// Maps a start-mode string from AppConstants to an ExeMode. ExeModeTypeDictionary then
        /// gives the class for that mode, so start-up resolves string to ExeMode to Type. The four
        /// constants must be distinct. A duplicate makes the initializer's Add throw during static
        /// setup, which shows up as TypeInitializationException the first time the class is used.
        /// Keys compare ordinal and case-sensitive.
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeMode> ExeModeDictionary { get; } = new Dictionary<string, ExeMode>
        {
            { AppConstants.EXEMODE_NORMAL, ExeMode.Normal },
            { AppConstants.EXEMODE_DEBUG, ExeMode.Debug },
            { AppConstants.EXEMODE_CAPTURE, ExeMode.Capture },
            { AppConstants.EXEMODE_SETTING, ExeMode.Setting },
        };

        /// <summary>
        /// Second step after ExeModeDictionary: each ExeMode maps to one of the four classes in
        /// App.ExeModes. Every ExeMode produced by ExeModeDictionary has an entry here, so a mode
        /// string found there always resolves to a type. A new mode needs a row in both tables.
        /// </summary>
        internal static IReadOnlyDictionary<ExeMode, Type> ExeModeTypeDictionary { get; } = new Dictionary<ExeMode, Type>
        {
            { ExeMode.Normal, typeof(Selnevel.IJ.ESetup.App.ExeModes.NormalMode) },
            { ExeMode.Debug, typeof(Selnevel.IJ.ESetup.App.ExeModes.DebugMode) },
            { ExeMode.Capture, typeof(Selnevel.IJ.ESetup.App.ExeModes.CaptureMode) },
            { ExeMode.Setting, typeof(Selnevel.IJ.ESetup.App.ExeModes.SettingMode) },
        };

        /// <summary>
        /// Maps start-up parameter names (AppConstants strings) to ExeParamName. All 19 members
        /// here also have a validator in ExeParamNameValueConditionDictionary, so looking up the
        /// check for any recognised name cannot miss. A new parameter needs an entry in both
        /// tables, and in ExeParamSettingDictionary if it carries a setting name. Name matching is
        /// case-sensitive.
        /// </summary>
        internal static IReadOnlyDictionary<string, ExeParamName> ExeParamDictionary { get; } = new Dictionary<string, ExeParamName>
        {
            { AppConstants.EXEPARAM_LANGID, ExeParamName.LangID },
            { AppConstants.EXEPARAM_DOTNET_VERSION, ExeParamName.DotNetVersion },
            { AppConstants.EXEPARAM_DOTNET_INSTALLTIME, ExeParamName.DotNetInstallTime },
            { AppConstants.EXEPARAM_RESIDENCE, ExeParamName.Residence },
            { AppConstants.EXEPARAM_LOGOUT_LISTENER, ExeParamName.LogOutListner },
            { AppConstants.EXEPARAM_ONLINEPATH_IN, ExeParamName.OnlinePathIn },
            { AppConstants.EXEPARAM_ONLINEPATH_OUT, ExeParamName.OnlinePathOut },
            { AppConstants.EXEPARAM_OFFLINEPATH_IN, ExeParamName.OfflinePathIn },
            { AppConstants.EXEPARAM_OFFLINEMODE, ExeParamName.OfflineMode },
            { AppConstants.EXEPARAM_CHANGETIMEOUT, ExeParamName.ChangeTimeout },
            { AppConstants.EXEPARAM_CHANGESUPPORTEDDEVICE, ExeParamName.ChangeSupportedDevice },
            { AppConstants.EXEPARAM_TSHARK_ADAPTERNAME, ExeParamName.TsharkAdapterName },
            { AppConstants.EXEPARAM_TSHARK_ARGS, ExeParamName.TsharkArgs },
            { AppConstants.EXEPARAM_TSHARK_PATH, ExeParamName.TsharkPath },
            { AppConstants.EXEPARAM_DEFAULT, ExeParamName.Default },
            { AppConstants.EXEPARAM_INTEGRATIONFOLDERNAME, ExeParamName.INTEGRATIONFOLDERNAME },
            { AppConstants.EXEPARAM_USERNAME, ExeParamName.UserName },
            { AppConstants.EXEPARAM_LOGINUSERACCOUNT, ExeParamName.LoginUserAccount },
            { AppConstants.EXEPARAM_LOGLEVEL, ExeParamName.LogLevel },
        };

        /// <summary>
        /// Gives each parameter a check that returns true when its value is acceptable. LangID "12"
        /// passes and "abc" fails; int.TryParse also allows a sign and surrounding spaces, so " -3
        /// " passes. DotNetInstallTime "0", "-3" and "2147483648" all fail, the last because
        /// TryParse overflows and leaves x at 0. OfflineMode and ChangeTimeout accept "true" or "
        /// False " but not "1". Default accepts anything, including null; LoginUserAccount takes
        /// only the keys of LoginUserAccountDictionary. The lambdas read ResidenceValue,
        /// LogOutListnerValueList and LoginUserAccountDictionary only when called, after static
        /// setup has filled them.
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, Predicate<string>> ExeParamNameValueConditionDictionary { get; } = new Dictionary<ExeParamName, Predicate<string>>
        {
            { ExeParamName.LangID, ((Predicate<string>)((v) => int.TryParse(v, out var _))) },
            { ExeParamName.DotNetVersion, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.DotNetInstallTime, ((Predicate<string>)((v) => { int.TryParse(v, out var x); return x > 0; })) },
            { ExeParamName.Residence, ((Predicate<string>)((v) => ResidenceValue.Contains(v))) },
            { ExeParamName.LogOutListner, ((Predicate<string>)((v) => LogOutListnerValueList.Contains(v))) },
            { ExeParamName.OnlinePathIn, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.OnlinePathOut, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.OfflinePathIn, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.OfflineMode, ((Predicate<string>)((v) => bool.TryParse(v, out var _))) },
            { ExeParamName.ChangeTimeout, ((Predicate<string>)((v) => bool.TryParse(v, out var _))) },
            { ExeParamName.ChangeSupportedDevice, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.TsharkAdapterName, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.TsharkArgs, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.TsharkPath, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.Default, ((Predicate<string>)((v) => true)) },
            { ExeParamName.UserName, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false)) },
            { ExeParamName.INTEGRATIONFOLDERNAME, ((Predicate<string>)((v) => string.IsNullOrWhiteSpace(v) == false))},
            { ExeParamName.LoginUserAccount, ((Predicate<string>)((v) => v != null && LoginUserAccountDictionary.ContainsKey(v))) },
            { ExeParamName.LogLevel, ((Predicate<string>)((v) => int.TryParse(v, out var _))) },
        };

        /// <summary>
        /// Gives a setting-name string for seven of the parameters, one for each user setting, as
        /// the setting mode prints every setting. The others have no entry, so indexing with them
        /// throws KeyNotFoundException and TryGetValue returns false. Some
        /// names differ from the enum member, for example OnlinePathOut gives "OnlineModePath_Out"
        /// and OfflinePathIn gives "OfflineModePath". An edit must keep the text exactly as the
        /// reader of that setting expects it.
        /// </summary>
        internal static IReadOnlyDictionary<ExeParamName, string> ExeParamSettingDictionary { get; } = new Dictionary<ExeParamName, string>
        {
            { ExeParamName.LogOutListner, "LogOutListner" },
            { ExeParamName.OnlinePathOut, "OnlineModePath_Out" },
            { ExeParamName.OfflinePathIn, "OfflineModePath" },
            { ExeParamName.TsharkAdapterName, "TsharkAdapterName" },
            { ExeParamName.TsharkArgs, "TsharkArgs" },
            { ExeParamName.TsharkPath, "TsharkPath" },
            { ExeParamName.LogLevel, "LogLevel" },
        };

        /// <summary>
        /// Lists the app codes required on the JP side. These are exactly the codes that
        /// OverseadAppIgnoreList skips, and JPAppIgnoreList skips the two codes required on the
        /// Oversead side. So in each list pair every code from E001 to E004 is either required or
        /// ignored, never both. The list is exposed as IReadOnlyList but backed by a List, so the
        /// order given here is kept.
        /// </summary>
        public IReadOnlyList<string> RequiredJPAppList { get; } = new List<string>()
        {
            "E001",
            "E003",
        };

        /// <summary>
        /// Lists the app codes required on the Oversead side, E002 and E004. These do not overlap
        /// with RequiredJPAppList and are listed in JPAppIgnoreList.
        /// </summary>
        public IReadOnlyList<string> RequireOverseadAppList { get; } = new List<string>()
        {
            "E002",
            "E004",
        };

        /// <summary>
        /// Lists the codes skipped on the JP side: the two shared entries "NSPH" and "AWI_", plus
        /// E002 and E004, the Oversead required codes. "AWI_" keeps its trailing underscore, so a
        /// match must include it.
        /// </summary>
        public IReadOnlyList<string> JPAppIgnoreList { get; } = new List<string>()
        {
            "NSPH",
            "AWI_",
            "E002",
            "E004",
        };

        /// <summary>
        /// Mirrors JPAppIgnoreList for the Oversead side: the same two shared entries plus E001 and
        /// E003, the JP required codes. A code added to one side's required list must also go into
        /// the other side's ignore list to keep the two sides disjoint.
        /// </summary>
        public IReadOnlyList<string> OverseadAppIgnoreList { get; } = new List<string>()
        {
            "NSPH",
            "AWI_",
            "E001",
            "E003",
        };

        /// <summary>
        /// Tags each required app code with "SFP" or "MFP". E001 and E002 share one tag and E003
        /// and E004 the other, so each tag has one JP code and one Oversead code. Only these four
        /// codes have entries; "NSPH" and "AWI_" have none, and indexing with them throws.
        /// </summary>
        public IReadOnlyDictionary<string, string> DriverAppDictionary { get; } = new Dictionary<string, string>()
        {
            { "E001", "SFP" },
            { "E002", "SFP" },
            { "E003", "MFP" },
            { "E004", "MFP" },
        };

        /// <summary>
        /// Gives a folder name for each of the four DLProcessType download steps. For example,
        /// DLProcessType.APPMODULE gives "APP_MODULE" and SENDDETAILS gives "SendDetails". The
        /// values contain no path separators, and a DLProcessType not listed here has no folder
        /// entry.
        /// </summary>
        public IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary { get; } = new Dictionary<DLProcessType, string>()
        {
            { DLProcessType.LATEST, "LATEST_XML" },
            { DLProcessType.APPXML, "APP_XML" },
            { DLProcessType.APPMODULE, "APP_MODULE" },
            { DLProcessType.SENDDETAILS, "SendDetails" },
        };

        /// <summary>
        /// Gives a default resource key for each ESPControlType. The numbers in the values do not
        /// follow the enum order: ESP_FOOTER gives "PSVM24", ESP_DISAGREEBTN gives "PSVM25" and
        /// ESP_AGREEBTN gives "PSVM26". Each value must be read from its own row, and a control
        /// type not listed has no default.
        /// </summary>
        public IReadOnlyDictionary<ViewModel.Properties.ESPControlType, string> ESPDefaultResouceDictionary { get; } = new Dictionary<ViewModel.Properties.ESPControlType, string>()
        {
            { ViewModel.Properties.ESPControlType.ESP_TITLE, "PSVM21" },
            { ViewModel.Properties.ESPControlType.ESP_MESSAGE, "PSVM22" },
            { ViewModel.Properties.ESPControlType.ESP_FOOTER, "PSVM24" },
            { ViewModel.Properties.ESPControlType.ESP_AGREEBTN, "PSVM26" },
            { ViewModel.Properties.ESPControlType.ESP_DISAGREEBTN, "PSVM25" },
        };

        /// <summary>
        /// Maps a culture name to a language name used as a path part. It has 27 entries: the 29
        /// UrlDictionary cultures minus uk-UA and he-IL, whose region parts are the codes in
        /// ESPNotSupportRegionList. Keys are case-sensitive and an unlisted culture has no entry.
        /// The values contain no backslashes, so the verbatim @ prefix does not change any of them.
        /// </summary>
        public IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; } = new Dictionary<string, string>()
        {
            { "ja-JP", @"Japanese" },
            { "en-US", @"English" },
            { "fr-FR", @"French" },
            { "de-DE", @"German" },
            { "it-IT", @"Italian" },
            { "es-ES", @"Spanish" },
            { "pt-BR", @"Brazilian_Portuguese" },
            { "nl-NL", @"Dutch" },
            { "da-DK", @"Danish" },
            { "nb-NO", @"Norwegian" },
            { "sv-SE", @"Swedish" },
            { "fi-FI", @"Finnish" },
            { "pl-PL", @"Polish" },
            { "cs-CZ", @"Czech" },
            { "ru-RU", @"Russian" },
            { "hu-HU", @"Hungarian" },
            { "tr-TR", @"Turkish" },
            { "ar-SA", @"Arabic" },
            { "sk-SK", @"Slovak" },
            { "zh-CN", @"Simplified_Chinese" },
            { "zh-TW", @"Traditional_Chinese" },
            { "ko-KR", @"Korean" },
            { "th-TH", @"Thai" },
            { "vi-VN", @"Vietnamese" },
            { "eu-ES", @"Basque" },
            { "ms-MY", @"Malay" },
            { "ca-ES", @"Catalan" },
        };

        /// <summary>
        /// Holds two language IDs as strings rather than ints, so an equality match against them is
        /// by exact text, and a value written with a leading zero would not match. It pairs with
        /// ESPNotSupportRegionList.
        /// </summary>
        public IReadOnlyList<string> ESPNotSupportLangIDList { get; } = new List<string>()
        {
            "1058",
            "1037",
        };

        /// <summary>
        /// Lists the region codes "UA" and "IL", the trailing parts of the uk-UA and he-IL culture
        /// names that ESPIniPathDictionary leaves out. An equality match with the default string
        /// comparer is exact and case-sensitive, so "ua" would not match.
        /// </summary>
        public IReadOnlyList<string> ESPNotSupportRegionList { get; } = new List<string>()
        {
            "UA",
            "IL",
        };

        /// <summary>
        /// Screen table with one row per view model. Each row is an object[4]: [0] screen ID
        /// string, [1] view-model Type, [2] Type[] of use cases or null, [3] navigator Type or
        /// null. The three projections read slots by position, so a wrong item yields null through
        /// `as`, and a short row throws IndexOutOfRangeException on every read. Screen IDs may
        /// repeat ("2-5-6" appears twice), but view-model types must be unique. Row order does not
        /// affect lookups. IDs ending in "u" belong to the Uluru rows.
        /// </summary>
        private static readonly IEnumerable<object[]> DataLinkedToViewModel =
            new List<object[]>
            {
                new object []
                {
                    "1-1-1",
                    typeof(WelcomeViewModel),
                    new Type[]
                    {
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.WelcomeRouteNavigator)
                },
                new object []
                {
                    "1-2-1",
                    typeof(CommonProductsDLViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                        typeof(ESetupMyPreparationUseCase)
                    },
                    typeof(Route.CommonProductsDLRouteNavigator)
                },
                new object []
                {
                    "1-2-2",
                    typeof(CommonProductsDLCancelingViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                    },
                    null
                },
                new object []
                {
                    "1-3-1",
                    typeof(EulaViewModel),
                    new Type[]
                    {
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.EulaRouteNavigator)
                },
                new object []
                {
                    "1-4-1",
                    typeof(SendingInfoDetailsViewModel),
                    new Type[]
                    {
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.SendingInfoDetailsRouteNavigator)
                },
                new object []
                {
                    "1-4-6",
                    typeof(SendingInfoDetailsForCNViewModel),
                    new Type[]
                    {
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.SendingInfoDetailsRouteNavigator)
                },
                new object []
                {
                    "1-4-8",
                    typeof(EspInstallViewModel),
                    new Type[]
                    {
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.EspInstallRouteNavigator)
                },
                new object []
                {
                    "1-5-3",
                    typeof(CheckLocationServiceViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.CheckLocationServiceRouteNavigator)
                },
                new object []
                {
                    "2-1-1",
                    typeof(CheckPowerSupplyViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.CheckPowerSupplyRouteNavigator)
                },
                new object []
                {
                    "2-1-2",
                    typeof(WirelessNicEnableViewModel),
                    null,
                    typeof(Route.WirelessNicEnableRouteNavigator)
                },
                new object []
                {
                    "2-2-1",
                    typeof(SearchFullPrinterViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.SearchFullPrinterRouteNavigator)
                },
                new object []
                {
                    "2-3-1",
                    typeof(SearchFullPrinterSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchFullPrinterSuccessRouteNavigator)
                },
                new object []
                {
                    "2-2-2",
                    typeof(SearchWirelessPrinterViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchWirelessPrinterRouteNavigator)
                },
                new object []
                {
                    "2-3-2",
                    typeof(SearchWirelessPrinterSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchNetworkPrinterSuccessRouteNavigator)
                },
                new object []
                {
                    "2-2-4",
                    typeof(SearchTargetWirelessPrinterViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchTargetWirelessPrinterRouteNavigator)
                },
                new object []
                {
                    "2-3-11",
                    typeof(SearchTargetWirelessPrinterSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupInitialSetupUseCase),
                    },
                    typeof(Route.ConnectionSuccessRouteNavigator)
                },
                new object []
                {
                    "2-2-3",
                    typeof(SearchWiredPrinterViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchWiredPrinterRouteNavigator)
                },
                new object []
                {
                    "2-3-3",
                    typeof(SearchWiredPrinterSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchNetworkPrinterSuccessRouteNavigator)
                },
                new object []
                {
                    "2-2-5",
                    typeof(SearchTargetWiredPrinterViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchTargetWiredPrinterRouteNavigator)
                },
                new object []
                {
                    "2-3-12",
                    typeof(SearchTargetWiredPrinterSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupInitialSetupUseCase),
                    },
                    typeof(Route.ConnectionSuccessRouteNavigator)
                },
                new object []
                {
                    "2-3-5",
                    typeof(InductionToTRLViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.InductionToTRLRouteNavigator)
                },
                new object []
                {
                    "2-4-1",
                    typeof(SearchWirelessPrinterFailViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.InductionToTRLRouteNavigator)
                },
                new object []
                {
                    "2-4-2",
                    typeof(SearchWiredPrinterFailViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.InductionToTRLRouteNavigator)
                },
                new object []
                {
                    "2-4-1u",
                    typeof(UluruSearchWirelessPrinterFailViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.InductionToTRLRouteNavigator)
                },
                new object []
                {
                    "2-4-2u",
                    typeof(UluruSearchWiredPrinterFailViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.InductionToTRLRouteNavigator)
                },
                new object []
                {
                    "2-5-6",
                    typeof(PrinterInfoDLAfterCLSInductionNoContinueViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator)
                },
                new object []
                {
                    "2-5-6",
                    typeof(PrinterInfoDLAfterCLSInductionViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.PrinterInfoDLAfterCLSInductionRouteNavigator)
                },
                new object []
                {
                    "2-5-5",
                    typeof(PrinterInfoDLViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.PrinterInfoDLRouteNavigator)
                },
                new object []
                {
                    "2-5-1",
                    typeof(SelectIFForUniqueProductsViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SelectIFForUniqueProductsRouteNavigator)
                },
                new object []
                {
                    "2-5-3",
                    typeof(SelectIFForWirelessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SelectIFForWirelessRouteNavigator)
                },
                new object []
                {
                    "2-5-2",
                    typeof(SelectIFForCommonProductsViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SelectIFForCommonProductsRouteNavigator)
                },
                new object []
                {
                    "2-5-12",
                    typeof(InductionLocationServiceViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.InductionLocationServiceRouteNavigator)
                },
                new object []
                {
                    "2-5-14",
                    typeof(WirelessRouterCheckViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.WirelessRouterCheckRouteNavigator)
                },
                new object []
                {
                    "2-6-1",
                    typeof(WaitConnectUSBViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.WaitConnectUSBRouteNavigator)
                },
                new object []
                {
                    "2-6-2",
                    typeof(DetectUSBDeviceViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupInitialSetupUseCase),
                    },
                    typeof(Route.ConnectionSuccessRouteNavigator)
                },
                new object []
                {
                    "2-7-1",
                    typeof(CLSConnectionViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.CLSConnectionRouteNavigator)
                },
                new object []
                {
                    "2-7-5",
                    typeof(CLSSendSettingsViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.CLSSendSettingsRouteNavigator)
                },
                new object []
                {
                    "2-7-6",
                    typeof(SearchPrinterAfterCLSViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchPrinterAfterCLSRouteNavigator)
                },
                new object []
                {
                    "2-7-7",
                    typeof(CLSDisconnectViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.CLSDisconnectRouteNavigator)
                },
                new object []
                {
                    "2-7-8",
                    typeof(CLSConnectionSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupInitialSetupUseCase),
                    },
                    typeof(Route.ConnectionSuccessRouteNavigator)
                },
                new object []
                {
                    "2-7-9",
                    typeof(CLSFailViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.CLSFailRouteNavigator)
                },
                new object []
                {
                    "2-8-2",
                    typeof(WCKeyPushInstructionViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchCLSBackgroundRouteNavigator)
                },
                new object []
                {
                    "2-8-3",
                    typeof(WebTRLCLSViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchCLSBackgroundRouteNavigator)
                },
                new object []
                {
                    "2-8-4",
                    typeof(WebTRLManualViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.WebTRLManualRouteNavigator)
                },
                new object []
                {
                    "2-8-5",
                    typeof(WebTRLManualWithBackButtonViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.WebTRLManualRouteNavigator)
                },
                new object []
                {
                    "2-8-6",
                    typeof(WebTRLWiredViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.WebTRLWiredRouteNavigator)
                },
                new object []
                {
                    "2-8-7",
                    typeof(WCKeyCheckViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.WCKeyCheckRouteNavigator)
                },
                new object []
                {
                    "2-9-1",
                    typeof(InputIPAddressViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.InputIPAddressRouteNavigator)
                },
                new object []
                {
                    "2-9-2",
                    typeof(SearchPrinterWithIPAddressViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.SearchPrinterWithIPAddressRouteNavigator)
                },
                new object []
                {
                    "2-9-5",
                    typeof(SearchPrinterWithIPAddressSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupInitialSetupUseCase),
                    },
                    typeof(Route.ConnectionSuccessRouteNavigator)
                },
                new object []
                {
                    "2-10-1",
                    typeof(ConnectionCheckForNWPrinterViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.ConnectionCheckForNWPrinterRouteNavigator)
                },
                new object []
                {
                    "2-10-2",
                    typeof(ConnectionCheckForUSBPrinterViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.SearchSelectedUSBPrinterRouteNavigator)
                },
                new object []
                {
                    "2-10-3",
                    typeof(ConnectionCheckForNWPrinterSuccessViewModel),
                    new Type[]
                    {
                        typeof(ESetupConnectionUseCase),
                        typeof(ESetupInitialSetupUseCase),
                    },
                    typeof(Route.ConnectionSuccessRouteNavigator)
                },
                new object []
                {
                    "3-1-1",
                    typeof(UniqueProductsDLViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                    },
                    typeof(Route.UniqueProductsDLRouteNavigator)
                },
                new object []
                {
                    "3-1-2",
                    typeof(UniqueProductsDLCancelingViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                    },
                    null
                },
                new object []
                {
                    "3-1-5",
                    typeof(SelectPdlViewModel),
                    new Type[]
                    {
                        typeof(ESetupDriverSetupUseCase),
                    },
                    typeof(Route.SelectPdlRouteNavigator)
                },
                new object []
                {
                    "3-2-1",
                    typeof(DriverInstallViewModel),
                    new Type[]
                    {
                        typeof(ESetupDriverSetupUseCase),
                        typeof(ESetupMyPreparationUseCase),
                    },
                    
                    typeof(Route.DriverInstallRouteNavigator)
                },
                new object []
                {
                    "3-3-2",
                    typeof(QueueCreatingViewModel),
                    new Type[]
                    {
                        typeof(ESetupDriverSetupUseCase),
                        typeof(ESetupAddonPreparationUseCase),
                    },
                    typeof(Route.QueueCreatingRouteNavigator)
                },
                new object []
                {
                    "3-7-1",
                    typeof(SetupCompleteViewModel),
                    new Type[]
                    {
                        typeof(ESetupDriverSetupUseCase),
                        typeof(ESetupAddonPreparationUseCase),
                    },
                    typeof(Route.SetupCompleteRouteNavigator)
                },
                new object []
                {
                    "3-8-1",
                    typeof(FinishForNWViewModel),
                    new Type[]
                    {
                        typeof(ESetupAddonPreparationUseCase),
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.FinishRouteNavigator)
                },
                new object []
                {
                    "3-8-2",
                    typeof(FinishForUSBViewModel),
                    new Type[]
                    {
                        typeof(ESetupAddonPreparationUseCase),
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.FinishRouteNavigator)
                },
                new object []
                {
                    "3-8-3",
                    typeof(FinishRebootPCForNWViewModel),
                    new Type[]
                    {
                        typeof(ESetupAddonPreparationUseCase),
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.FinishRebootPCRouteNavigator)
                },
                new object []
                {
                    "3-8-4",
                    typeof(FinishRebootPCForUSBViewModel),
                    new Type[]
                    {
                        typeof(ESetupAddonPreparationUseCase),
                        typeof(ESetupConnectionUseCase),
                    },
                    typeof(Route.FinishRebootPCRouteNavigator)
                },
                #region Uluru
                new object []
                {
                    "3-1-1u",
                    typeof(UluruPESPDLViewModel),
                    new Type[]
                    {
                        typeof(ESetupOnlineProcessUseCase),
                        typeof(ESetupMyPreparationUseCase),
                    },
                    typeof(Route.UluruPESPDLRouteNavigator)
                },
                new object []
                {
                    "3-7-1u",
                    typeof(UluruSetupCompleteViewModel),
                    new Type[]
                    {
                        typeof(ESetupDriverSetupUseCase),
                        typeof(ESetupAddonPreparationUseCase),
                    },
                    typeof(Route.FinishRouteNavigator)
                },
                #endregion
               }; 
        /// <summary>
        /// Popup table with rows of [0] screen ID, [1] boxed PopupType and [2] popup view Type.
        /// Both popup projections key on slot 1, so each PopupType may appear only once. View types
        /// and IDs may repeat: CLSConfirmConnect and CLSConfirmConnectNoBack both use
        /// CLSConfirmConnectPopupView under different IDs, and three SelectSSID rows share one ID.
        /// Adding a popup needs only a new row here.
        /// </summary>
        private static readonly IEnumerable<object[]> DataLinkedToPopup =
            new List<object[]>
            {
                new object []
                {
                    "",
                    ViewModel.Properties.PopupType.Processing,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.ProcessingPopupView)
                },
                new object []
                {
                    "1-3-3",
                    ViewModel.Properties.PopupType.CommonEULA,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.CommonEULAPopupView)
                },
                new object []
                {
                    "2-3-4",
                    ViewModel.Properties.PopupType.ClSConfirmConnectMethodSetup,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.CLSConfirmConnectPopupView)
                },
                new object []
                {
                    "2-3-13",
                    ViewModel.Properties.PopupType.ClSConfirmConnectContinueSetup,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.CLSConfirmConnectPopupView)
                },
                new object []
                {
                    "2-3-7",
                    ViewModel.Properties.PopupType.ClSConfirmPrinterNameSetup,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.CLSConfirmPrinterNamePopupView)
                },
                new object []
                {
                    "2-5-4",
                    ViewModel.Properties.PopupType.NicDiable,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.NicDiablePopupView)
                },
                new object []
                {
                    "2-10-4",
                    ViewModel.Properties.PopupType.ConnectionFail,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.ConnectionFailPopupView)
                },
                new object []
                {
                    "2-10-4u",
                    ViewModel.Properties.PopupType.UluruConnectionFail,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruConnectionFailPopupView)
                },
                
                new object []
                {
                    "2-7-2",
                    ViewModel.Properties.PopupType.SelectSsidApSearch,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.SelectSsidApSearchPopupView)
                },
                new object []
                {
                    "2-7-2",
                    ViewModel.Properties.PopupType.SelectSsid5GHz,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.SelectSsid5GHzPopupView)
                },
                new object []
                {
                    "2-7-2",
                    ViewModel.Properties.PopupType.SelectSsidNotConnected,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.SelectSsidNotConnectedPopupView)
                },
                new object []
                {
                    "2-9-3",
                    ViewModel.Properties.PopupType.SearchWithIPFail,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.IPSearchFailPopupView)
                },
                new object []
                {
                    "2-9-3u",
                    ViewModel.Properties.PopupType.UluruSearchWithIPFail,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruIPSearchFailPopupView)
                },
                new object []
                {
                    "2-9-4",
                    ViewModel.Properties.PopupType.SearchWithIPFail_UnsupportDevice,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.IPSearchFailUnsupportPopupView)
                },
                new object []
                {
                    "1-2-4",
                    ViewModel.Properties.PopupType.CommonDownloadError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.DownloadErrorPopupView)
                },
                new object []
                {
                    "3-1-4",
                    ViewModel.Properties.PopupType.UniqueDownloadError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.DownloadErrorPopupView)
                },
                new object []
                {
                    "2-5-7",
                    ViewModel.Properties.PopupType.PrinterInfoDownloadError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.DownloadErrorPopupView)
                },
                new object []
                {
                    "2-5-7u",
                    ViewModel.Properties.PopupType.UluruPrinterInfoDownloadError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruDownloadErrorPopupView)
                },
                new object []
                {
                    "1-2-3",
                    ViewModel.Properties.PopupType.CommonDownloadCancel,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.DownloadCancelPopupView)
                },
                new object []
                {
                    "3-1-3",
                    ViewModel.Properties.PopupType.UniqueDownloadCancel,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.DownloadCancelPopupView)
                },
                new object []
                {
                    "3-1-3u",
                    ViewModel.Properties.PopupType.UluruUniqueDownloadCancel,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruDownloadCancelPopupView)
                },
                new object []
                {
                    "3-1-4u",
                    ViewModel.Properties.PopupType.UluruDownloadError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruDownloadErrorPopupView)
                },
                new object []
                {
                    "3-2-2",
                    ViewModel.Properties.PopupType.InstallError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.DriverInstallErrorPopupView)
                },
                new object []
                {
                    "3-2-2u",
                    ViewModel.Properties.PopupType.UluruInstallError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruDriverInstallErrorPopupView)
                },
                new object []
                {
                    "3-2-3",
                    ViewModel.Properties.PopupType.CertCheckError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.CertDriverInstallErrorPopupView)
                },
                new object []
                {
                    "3-2-3u",
                    ViewModel.Properties.PopupType.UluruCertCheckError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruCertDriverInstallErrorPopupView)
                },
                new object []
                {
                    "2-3-10",
                    ViewModel.Properties.PopupType.WiredConfirmConnectMethodSetup,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.WiredConfirmConnectMethodPopupView)
                },
                new object []
                {
                    "2-3-9",
                    ViewModel.Properties.PopupType.USBConfirmConnectMethodSetup,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.USBConfirmConnectMethodPopupView)
                },
                new object []
                {
                    "2-3-8",
                    ViewModel.Properties.PopupType.WirelessConfirmConnectMethodSetup,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.WirelessConfirmConnectMethodPopupView)
                },
                new object []
                {
                    "2-10-5",
                    ViewModel.Properties.PopupType.CompositeExistsError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.CompositeExistsPopupView)
                },
                new object []
                {
                    "2-10-6",
                    ViewModel.Properties.PopupType.IPSearchCompositeExistsError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.IPSearchCompositeExistsPopupView)
                },
                new object []
                {
                    "2-10-5u",
                    ViewModel.Properties.PopupType.UluruCompositeExistsError,
                    typeof(Selnevel.IJ.ESetup.View.PopupViews.UluruCompositeExistsPopupView)
                },
            };

        /// <summary>
        /// Message-box table with rows of [0] screen ID, [1] MessageBoxType and [2] a
        /// MessageBoxInfo&lt;Resources&gt; built once and returned by every read of
        /// MessageBoxTypeInfoDictonary. Message and caption are passed as nameof(Resources.X), the
        /// resource member names rather than their text, so the build fails if a named resource is
        /// removed. Every row uses MSID_MYAPPNAME as caption and MessageBoxImage.None. The buttons
        /// vary between OK, OKCancel and YesNo, which sets the results a caller can get back.
        /// </summary>
        private static readonly IEnumerable<object[]> DataLinkedToMessageBox =
            new List<object[]>
            {
                #region 1
                new object []
                {
                    "2-11-1", 
                    ViewModel.Properties.MessageBoxType.DetectUnsupportedPrinterCLS,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_111), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 2
                new object []
                {
                    "2-3-6", 
                    ViewModel.Properties.MessageBoxType.NetworkTroubleShootGuide,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_031), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.None )
                },
                new object []
                {
                    "2-3-6u", 
                    ViewModel.Properties.MessageBoxType.NetworkTroubleShootGuide_Uluru,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_171), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 3
                new object []
                {
                    "2-6-3", 
                    ViewModel.Properties.MessageBoxType.RecommendOpenUSBWebManual,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_046), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 4
                new object []
                {
                    "3-7-2", 
                    ViewModel.Properties.MessageBoxType.SendTestPrintData,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_101), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 5
                new object []
                {
                    "1-3-2", 
                    ViewModel.Properties.MessageBoxType.DisagreeEULA,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_019), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 6
                new object []
                {
                    "1-4-5", 
                    ViewModel.Properties.MessageBoxType.AskAgeForSendingInformation,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_LEGAL_018), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 7
                new object []
                {
                    "1-0-2u", 
                    ViewModel.Properties.MessageBoxType.ReadJsonFailed,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_ERR_007), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 8
                new object []
                {
                    "1-0-3u", 
                    ViewModel.Properties.MessageBoxType.NotSupportOS,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_ERR_006), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 9
                new object []
                {
                    "1-0-4u", 
                    ViewModel.Properties.MessageBoxType.NotSupportResolution,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_ERR_005), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 12
                new object []
                {
                    "3-2-7", 
                    ViewModel.Properties.MessageBoxType.ConfirmCancelDriverInstall,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_173), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.None )
                },
                #endregion
                #region 13
                new object []
                {
                    "3-2-7u", 
                    ViewModel.Properties.MessageBoxType.ConfirmCancelDriverInstall_Uluru,
                    new Common.View.MessageBox.MessageBoxInfo<Resources>(
                        nameof(Resources.MSID_MSG_174), nameof(Resources.MSID_MYAPPNAME), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.None )
                },
                #endregion
            };

        /// <summary>
        /// ログインユーザが持つアカウントの権限の情報を格納したディクショナリです。
        /// </summary>
        internal static IReadOnlyDictionary<string, AccountType> LoginUserAccountDictionary { get; } 
            = new Dictionary<string, AccountType>
            {
                {
                    AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN,
                    AccountType.Admin
                },
                {
                    AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD,
                    AccountType.Standard
                }
            };
        /// <summary>
        /// Lists the accepted values for the Residence parameter, five AppConstants strings checked
        /// through Contains by the validator table. Contains uses the default string comparer, so
        /// matching is exact and case-sensitive, and a null value matches only if one of the
        /// constants is null. It is declared after the validator table, but it is read only when a
        /// check runs, after static setup is complete.
        /// </summary>
        private static IReadOnlyList<string> ResidenceValue { get; }
            = new List<string>()
            {
                AppConstants.EXEPARAM_RESIDENCE_VALUE_AMERICA,
                AppConstants.EXEPARAM_RESIDENCE_VALUE_ASIA,
                AppConstants.EXEPARAM_RESIDENCE_VALUE_EUROPE,
                AppConstants.EXEPARAM_RESIDENCE_VALUE_OCEANIA,
                AppConstants.EXEPARAM_RESIDENCE_VALUE_ASIA_JP
            };
        /// <summary>
        /// Lists the accepted values for the LogOutListner parameter. It is checked the same way as
        /// ResidenceValue, by an exact, case-sensitive match against one of three AppConstants
        /// strings. The same parameter also has the setting name "LogOutListner" in
        /// ExeParamSettingDictionary.
        /// </summary>
        private static IReadOnlyList<string> LogOutListnerValueList { get; } = new List<string>()
            {
                AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_CMD,  
                AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_FILE, 
                AppConstants.EXEPARAM_LOGOUT_LISTENER_VALUE_VSCMD,
            };
    }
}
