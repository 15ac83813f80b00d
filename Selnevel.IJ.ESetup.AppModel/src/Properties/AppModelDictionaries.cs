/*
 * Holds the wiring a use-case factory needs as four static read-only dictionaries shaped like the
 * ESetupUseCaseFactory constructor's parameters: step type to concrete use case, use case to its
 * services, service to its native wrapper types, and wrapper to constructor arguments. A service
 * type may appear under several use cases, and one wrapper type, such as CnwwapiWrapper, may serve
 * many services; EPAppInstallService maps to an empty array. The remaining properties forward to
 * the IAppModelDictionaries held in Dictionaries and yield null while it is unset, except
 * UrlDictionary, which yields an empty dictionary.
 */
namespace Selnevel.IJ.ESetup.AppModel.Properties
{
    using System;
    using System.Collections.Generic;
    using Selnevel.EP.Setup.Core.Properties;
    using Selnevel.EP.Setup.Core.Services;
    using Selnevel.EP.Setup.Net.Cnwiimm;
    using Selnevel.EP.Setup.Service.Services;
    using Selnevel.EP.Setup.UseCase.AddonPreparation;
    using Selnevel.EP.Setup.UseCase.InitialSetup;
    using Selnevel.EP.Setup.UseCase.MyPreparation;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Core.Services;
    using Selnevel.IJ.Setup.Net.Cnmpu3;
    using Selnevel.IJ.Setup.Net.Cnwhdl;
    using Selnevel.IJ.Setup.Net.Cnwidcs;
    using Selnevel.IJ.Setup.Net.Cnwidif;
    using Selnevel.IJ.Setup.Net.Cnwidsd;
    using Selnevel.IJ.Setup.Net.Cnwidss;
    using Selnevel.IJ.Setup.Net.Cnwiius;
    using Selnevel.IJ.Setup.Net.Cnwwapi;
    using Selnevel.IJ.Setup.Net.Cnwidsd.Properties;
    using Selnevel.IJ.Setup.UseCase.Connection;
    using Selnevel.IJ.Setup.UseCase.DriverSetup;
    using Selnevel.IJ.Setup.UseCase.OnlineProcess;

    /// <summary>
    /// AppModelで参照するDictionaryをまとめるクラス
    /// スタティック初期化内でMethod呼び出しが発生する可能性を考慮して
    /// IoC.Setup.Coreでの定義の中でプロパティを経由することで
    /// 別クラスにある定数を参照する
    /// </summary>
    public sealed class AppModelDictionaries : IEPCoreDictionaries
    {
        /// <summary>
        /// AppModelの辞書を表すインターフェース
        /// </summary>
        private static IAppModelDictionaries dictionaries;

        /// <summary>
        /// AppModelの辞書を表すインターフェースの get/set アクセサー
        /// </summary>
        public static IAppModelDictionaries Dictionaries
        {
            get
            {
                // Returns null until a value is assigned; the four static dictionaries above do
                // not depend on it.
                return AppModelDictionaries.dictionaries;
            }

            // Stores the value first and then hands EPCoreDictionaries a new instance of this
            // class. Assigning null sends every forwarding property below back to null, and
            // UrlDictionary back to an empty dictionary.
            set
            {
                AppModelDictionaries.dictionaries = value;
                EPCoreDictionaries.Dictionaries = new AppModelDictionaries();
            }
        }

        /// <summary>
        /// UseCaseの辞書
        /// </summary>
        public static IReadOnlyDictionary<Type, Type> UseCaseTypeDictionary { get; } = new Dictionary<Type, Type>()
        {
            { typeof(ESetupMyPreparationUseCase), typeof(EPMyPreparationUseCase) },
            { typeof(ESetupConnectionUseCase), typeof(ConnectionUseCase) },
            { typeof(ESetupDriverSetupUseCase), typeof(DriverSetupUseCase) },
            { typeof(ESetupOnlineProcessUseCase), typeof(OnlineProcessUseCase) },
            { typeof(ESetupInitialSetupUseCase), typeof(EPInitialSetupUseCase) },
            { typeof(ESetupAddonPreparationUseCase), typeof(EPAddonPreparationUseCase) },
        };

        /// <summary>
        /// UseCaseとServiceの辞書
        /// </summary>
        public static IReadOnlyDictionary<Type, IEnumerable<Type>> UseCaseServiceTypeDictionary { get; } = new Dictionary<Type, IEnumerable<Type>>()
        {
            { 
                typeof(EPMyPreparationUseCase), new[] 
                {
                    typeof(AppInfoRegisterService),
                    typeof(EPAppInstallService),
                    typeof(WebManualService),
                }
            },
            { 
                typeof(ConnectionUseCase), new[] 
                {
                    typeof(SnmpLanSearchService),
                    typeof(EPUsbSearchService),
                    typeof(EPCablelessSetupService),
                    typeof(WebManualService),
                }
            },
            {
                typeof(DriverSetupUseCase), new[]
                {
                    typeof(EPDriverSetupService),
                    typeof(AppInfoRegisterService),
                    typeof(TestPrintService),
                    typeof(DefaultPrinterService),
                    typeof(SnmpLanSearchService),
                }
            },
            {
                typeof(OnlineProcessUseCase), new[]
                {
                    typeof(LatestProcessService),
                    typeof(EPApplicationDLProcessService),
                }
            },
            {
                typeof(EPInitialSetupUseCase), new[]
                {
                    typeof(EPSnmpService),
                }
            },
            {
                typeof(EPAddonPreparationUseCase), new[]
                {
                    typeof(EPAppInstallService),
                    typeof(AppInfoRegisterService),
                    typeof(WebManualService),
                }
            },
        };

        /// <summary>
        /// ServiceとDllWrapperの辞書
        /// </summary>
        public static IReadOnlyDictionary<Type, IEnumerable<Type>> ServiceDllWrapperTypeDictionary { get; } = new Dictionary<Type, IEnumerable<Type>>()
        {
            { typeof(SnmpLanSearchService), new[] { typeof(CnwidsdWrapper) } },
            {
                typeof(EPUsbSearchService), new[]
                {
                    typeof(CnwiiusWrapper),
                    typeof(Cnmpu3Wrapper),
                    typeof(CnwwapiWrapper),
                }
            },
            {
                typeof(EPCablelessSetupService), new[]
                {
                    typeof(CnwidifWrapper),
                    typeof(CnwidssWrapper),
                    typeof(CnwwapiWrapper),
                    typeof(CnwidcsWrapper),
                }
            },
            { typeof(LatestProcessService), new[] { typeof(CnwhdlWrapper), typeof(CnwwapiWrapper) } },
            { typeof(EPApplicationDLProcessService), new[] { typeof(CnwhdlWrapper) } },
            { typeof(EPDriverSetupService), new[] { typeof(EPCnwiimmWrapper) } },
            { typeof(EPAppInstallService), Array.Empty<Type>() },
            { typeof(AppExecuteService), new[] { typeof(CnwwapiWrapper) } },
            { typeof(AppInfoRegisterService), new[] { typeof(CnwwapiWrapper), typeof(CnwidssWrapper) } },
            { typeof(TestPrintService), new[] { typeof(CnwwapiWrapper) } },
            { typeof(DefaultPrinterService), new[] { typeof(CnwwapiWrapper) } },
            { typeof(WebManualService), new[] { typeof(CnwwapiWrapper) } },
            { typeof(EPSnmpService), new[] { typeof(CnwidifWrapper), typeof(CnwidcsWrapper) } },
        };

        /// <summary>
        /// ISOと言語IDの対応辞書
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
            { "1037", "HE" },
        };

        /// <summary>
        /// sMasterSetup.csにて定義されているDllWrapperのコンストラクタで渡すArgの辞書
        /// </summary>
        public static IReadOnlyDictionary<Type, IEnumerable<object>> DllWrapperArgsDictionary { get; } = new Dictionary<Type, IEnumerable<object>>()
        {
            {
                typeof(CnwidsdWrapper), new List<object>()
                {
                   PrinterSearchType.EPOnly,
                }
            },
            {
                typeof(CnwwapiWrapper), new List<object>()
                {
                   GetLoginUserAccountTypeForCnwwapi(),
                }
            },
        };

        /// <summary>
        /// DLProcessTypeに対応するフォルダ名の辞書
        /// </summary>
        internal static IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary
        {
            get
            {
                // Because of the null-conditional access, a caller must handle null here until
                // Dictionaries is assigned; the same holds for each list and dictionary property
                // below except UrlDictionary.
                return Dictionaries?.DLProcessTypeFolderDictionary;
            }
        }

        /// <summary>
        /// 最新版の必須アプリの文字列リストを取得します
        /// </summary>
        internal static IReadOnlyList<string> RequiredJPAppList
        {
            get
            {
                return Dictionaries?.RequiredJPAppList;
            }
        }

        /// <summary>
        /// 最新版の必須アプリの文字列リストを取得します
        /// </summary>
        internal static IReadOnlyList<string> RequiredOverseadAppList
        {
            get
            {
                // This property forwards to the interface member named RequireOverseadAppList.
                return Dictionaries?.RequireOverseadAppList;
            }
        }

        /// <summary>
        /// JP版最新版チェックの対象外アプリの文字列リストを取得します
        /// </summary>
        internal static IReadOnlyList<string> JPAppIgnoreList
        {
            get
            {
                return Dictionaries?.JPAppIgnoreList;
            }
        }

        /// <summary>
        /// OverSeasVersion版最新版チェックの対象外アプリの文字列リストを取得します
        /// </summary>
        internal static IReadOnlyList<string> OverseadAppIgnoreList
        {
            get
            {
                // The JP and overseas lists are separate members, and nothing in this class
                // chooses between them.
                return Dictionaries?.OverseadAppIgnoreList;
            }
        }

        /// <summary>
        /// 取得するドライバアプリ文字列がキーでドライバ文字列が値の辞書を取得します
        /// </summary>
        internal static IReadOnlyDictionary<string, string> DriverAppDictionary
        {
            get
            {
                return Dictionaries?.DriverAppDictionary;
            }
        }

        /// <summary>
        /// 機器依存文字列がキー、ESPを起動するパスの対になった辞書を取得します
        /// </summary>
        internal static IReadOnlyDictionary<string, string> ESPIniPathDictionary
        {
            get
            {
                // The dictionary is forwarded as is, so key matching follows whatever comparer the
                // assigned dictionary was built with.
                return Dictionaries?.ESPIniPathDictionary;
            }
        }

        /// <summary>
        /// ESPが未サポートとなっている言語IDのリストを取得します
        /// </summary>
        internal static IReadOnlyList<string> ESPNotSupportLangIDList
        {
            // The language map above is keyed by decimal language IDs stored as strings: for
            // example, "1033" gives "EN" and "2052" gives "SC". An integer ID therefore needs
            // ToString() before lookup. An unlisted ID has no entry, so an indexer lookup on it
            // throws KeyNotFoundException.
            get
            {
                return Dictionaries?.ESPNotSupportLangIDList;
            }
        }

        /// <summary>
        /// ESPが未サポートとなっているregionのリストを取得します
        /// </summary>
        internal static IReadOnlyList<string> ESPNotSupportRegionList
        {
            get
            {
                return Dictionaries?.ESPNotSupportRegionList;
            }
        }

        /// <summary>
        /// Url辞書を取得します
        /// </summary>
        /// <remarks>
        /// Tup:UrlPath1, UrlPath2, wmUrlPath, RedirectParam
        /// url1の中にUrl名称は入らない← 仕様が変わったため
        /// UrlPathは/Selnevel の付き始め/を取り除いておく：URL作成の利便性のため
        /// </remarks>
        internal static IReadOnlyDictionary<string, Dictionary<string, string>> UrlDictionary
        {
            get
            {
                // Returns a new empty outer dictionary when nothing is set, so lookups simply find
                // nothing instead of failing on null. That instance is not stored, so each unset
                // read gets a fresh one.
                return Dictionaries?.UrlDictionary ?? new Dictionary<string, Dictionary<string, string>>();
            }
        }
        
        /// <summary>
        /// Called only from the static initializer of DllWrapperArgsDictionary, so it runs once,
        /// during type initialization of this class. That initialization completes before any
        /// static field here is first read or written. The account type returned is then fixed for
        /// the life of the process, even if AppModelSettings.Settings is assigned or changed later.
        /// If this method throws, the runtime wraps the exception in a TypeInitializationException
        /// and the class cannot be used.
        /// </summary>
        private static LoginUserAccountType GetLoginUserAccountTypeForCnwwapi()
        {
            // Maps the settings enum onto the wrapper's enum one to one. While
            // AppModelSettings.Settings is unset, LoginUserAccount reports Admin, so the first
            // branch is taken.
            if (AppModelSettings.LoginUserAccount == AccountType.Admin)
            {
                return LoginUserAccountType.Admin;
            }
            else if(AppModelSettings.LoginUserAccount == AccountType.Standard)
            {
                return LoginUserAccountType.Standard;
            }
            else
            {
                // Any other AccountType value is logged before the throw, so the trace shows which
                // value was seen; the exception itself carries no message.
                CrossModelHandler.TraceLog($"CurrentUserAccount is {AppModelSettings.LoginUserAccount}");
                throw new Exception();
            }
        }
    }
}
