using Selnevel.IJ.Setup.Core.Properties;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Coreの辞書クラス
    /// </summary>
    public sealed class CoreDictionaries
    {

        /// <summary>
        /// CoreFactoryクラスからインスタンスを渡す。
        /// </summary>
        public static ICoreDictionaries Dictionaries { get; set; } = null;

        /// <summary>
        /// レジストリサブキーの辞書
        /// OSが32ビットの場合の辞書を取得
        /// </summary>
        public static IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_86
            => Dictionaries?.RegistrySubKeyDictionary_86;

        /// <summary>
        /// レジストリサブキーの辞書
        /// OSが64ビットの場合の辞書を取得
        /// </summary>
        public static IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_64
            => Dictionaries?.RegistrySubKeyDictionary_64;

        #region コンストラクタ等
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public CoreDictionaries() { }
        #endregion //コンストラクタ等

        #region メンバ変数

        /// <summary>
        /// PU3メンバ：IEEE1284に準拠したデバイスIDの先頭文字列と一致するES以下のタグの種別の辞書
        /// </summary>
        public static IReadOnlyDictionary<DeviceIDTagType, string> DeviceIDTagDictionary { get; }
            = new Dictionary<DeviceIDTagType, string>
            {
                    { DeviceIDTagType.MDL, @"MDL:" },
                    { DeviceIDTagType.PSE, @"PSE:" },
                    { DeviceIDTagType.SOJ, @"SOJ:" },
                    { DeviceIDTagType.PDR, @"PDR:" }
            };

        /// <summary>
        /// 定数：レジストリキー辞書 | OS仕様：32bit
        /// </summary>
        public static IReadOnlyDictionary<ReadOnlyRegistrySubKey, string> ReadRegistrySubKeyDictionary_86 { get; }
            = new Dictionary<ReadOnlyRegistrySubKey, string> {
                    {ReadOnlyRegistrySubKey.READREG_ESP, @"SOFTWARE\Selnevel\IJPLM"},
                    {ReadOnlyRegistrySubKey.READREG_EIR, @"SOFTWARE\Selnevel\EISRegistration"}
                };

        /// <summary>
        /// 定数：レジストリパス辞書 | OS仕様：64bit
        /// </summary>
        public static IReadOnlyDictionary<ReadOnlyRegistrySubKey, string> ReadRegistrySubKeyDictionary_64 { get; }
            = new Dictionary<ReadOnlyRegistrySubKey, string> {
                    {ReadOnlyRegistrySubKey.READREG_ESP, @"SOFTWARE\Selnevel\IJPLM"}, // 32bitと同じ
                    {ReadOnlyRegistrySubKey.READREG_EIR, @"SOFTWARE\Wow6432Node\SELNEVEL\EISRegistration"}
                };

        /// <summary>
        /// SmartGSの取り扱いレジストリサブキー辞書
        /// </summary>
        public static IReadOnlyDictionary<SendInfoAgreeType, string> RegistrySubKeyDictionary_ForSendInfoAgree { get; }
            = new Dictionary<SendInfoAgreeType, string>
            {
                { SendInfoAgreeType.SENDINFO_SERVICE, @"SERVICE"},
                { SendInfoAgreeType.SENDINFO_ANALYSIS, @"ANALYSIS" },
                { SendInfoAgreeType.SENDINFO_VERSION, @"VERSION" },
                { SendInfoAgreeType.SENDINFO_VERIFY_AGE_OVER14, @"VERIFY_AGE_OVER14" } // 14歳以上かどうか
            };
        #endregion //メンバ変数

        #region Smart GSの検査補助アプリのファイル名一覧を定義する定数定義
        /// <summary>
        /// SmartGSの検査補助アプリ用に許可する言語辞書
        /// </summary>
        internal static IReadOnlyDictionary<string, string> SmartGSLanguage { get; }
            = new Dictionary<string, string>{
                { "ja-JP", "Japanese" },
                { "en-US", "English" },
                { "de-DE", "German" },
                { "fr-FR", "French" },
                { "it-IT", "Italian" },
                { "es-ES", "Spanish" },
                { "pt-BR", "BR_Portuguese" },
                { "nl-NL", "Dutch" },
                { "da-DK", "Danish" },
                { "nb-NO", "Norwegian" },
                { "sv-SE", "Swedish" },
                { "fi-FI", "Finnish" },
                { "ru-RU", "Russian" },
                { "uk-UA", "Ukrainian" },
                { "pl-PL", "Polish" },
                { "cs-CZ", "Czech" },
                { "sl-SI", "Slovenian" },
                { "hu-HU", "Hungarian" },
                { "sk-SK", "Slovakian" },
                { "hr-HR", "Croatian" },
                { "ro-RO", "Romanian" },
                { "bg-BG", "Bulgarian" },
                { "tr-TR", "Turkey" },
                { "el-GR", "Greek" },
                { "et-EE", "Estonian" },
                { "lv-LV", "Latvian" },
                { "lt-LT", "Lithuanian" },
                { "zh-CN", "Simplified_Chinese" },
                { "ko-KR", "Korean" },
                { "zh-TW", "Traditional_Chinese" },
                { "th-TH", "Thai" },
                { "id-ID", "Indonesia" },
                { "vi-VN", "Vietnamese" },
            };

        /// <summary>
        /// SmartGSの検査補助アプリ用に許可する地域辞書
        /// </summary>
        internal static IReadOnlyDictionary<string, string> SmartGSRegion { get; }
            = new Dictionary<string, string>{
                { "AUT", "Austria" },
                { "BEL", "Belgium" },
                { "BGR", "Bulgaria" },
                { "HRV", "Croatia" },
                { "CYP", "Cyprus" },
                { "CZE", "Czech" },
                { "DNK", "Denmark" },
                { "EST", "Estonia" },
                { "FIN", "Finland" },
                { "FRA", "France" },
                { "DEU", "Germany" },
                { "GRC", "Greece" },
                { "HUN", "Hungary" },
                { "ISL", "Iceland" },
                { "IRL", "Ireland" },
                { "ISR", "Israel" },
                { "ITA", "Italy" },
                { "LVA", "Latvia" },
                { "LIE", "Liechtenstein" },
                { "LTU", "Lithuania" },
                { "LUX", "Luxembourg" },
                { "MLT", "Malta" },
                { "NLD", "Netherlands" },
                { "NOR", "Norway" },
                { "POL", "Poland" },
                { "PRT", "Portugal" },
                { "ROU", "Romania" },
                { "SVK", "Slovakia" },
                { "SVN", "Slovenia" },
                { "ESP", "Spain" },
                { "SWE", "Sweden" },
                { "CHE", "Switzerland" },
                { "TUR", "Turkey" },
                { "GBR", "United_Kingdom" },

                { "AUS", "Australia" },
                { "NZL", "New_Zealand" },
                { "HKG", "Hong_Kong" },
                { "IND", "India" },
                { "IDN", "Indonesia" },
                { "MAC", "Macau" },
                { "MYS", "Malaysia" },
                { "PHL", "Philippines" },
                { "SGP", "Singapore" },
                { "THA", "Thailand" },
                { "VNM", "Vietnam" },
                { "TWN", "Taiwan" },

                { "ARG", "Argentina" },
                { "BRA", "Brazil" },
                { "CHL", "Chile" },
                { "COL", "Colombia" },
                { "DMA", "Commonwealth_of_Dominica" },
                { "CUW", "Curacao" },
                { "DOM", "Dominican_Republic" },
                { "ECU", "Ecuador" },
                { "MEX", "Mexico" },
                { "NIC", "Nicaragua" },
                { "PAN", "Panama" },
                { "PRY", "Paraguay" },
                { "PER", "Peru" },
                { "KNA", "Saint_Christopher_and_Nevis" },
                { "VCT", "Saint_Vincent_and_the_Grenadines" },
                { "SXM", "Sint_Maarten" },
                { "URY", "Uruguay" },
                { "VEN", "Venezuela" },

                { "BHR", "Bahrain" },
                { "BLR", "Belarus" },
                { "EGY", "Egypt" },
                { "IRN", "Iran" },
                { "IRQ", "Iraq" },
                { "JOR", "Jordan" },
                { "KAZ", "Kazakhstan" },
                { "KEN", "Kenya" },
                { "KWT", "Kuwait" },
                { "MAR", "Morocco" },
                { "NAM", "Namibia" },
                { "NGA", "Nigeria" },
                { "OMN", "Oman" },
                { "QAT", "Qatar" },
                { "RUS", "Russia" },
                { "SAU", "Saudi_Arabia" },
                { "ZAF", "South_Africa" },
                { "ARE", "UAE" },
                { "UKR", "Ukraine" },
            };

        #endregion
    }
}
