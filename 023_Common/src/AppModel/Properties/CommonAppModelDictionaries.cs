using System.Collections.Generic;

namespace Selnevel.IJ.Common.AppModel.Properties
{
    /// <summary>
    /// Fixed lookup tables of the common app-model layer.
    /// </summary>
    public static class CommonAppModelDictionaries
    {
        /// <summary>
        /// LCID of a UI language to the language code the maker's web pages take, e.g. "1041" to "JP".
        /// </summary>
        public static IReadOnlyDictionary<string, string> ISOAndLCIDCorrespondenceDictionary { get; } = new Dictionary<string, string>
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
    }
}
