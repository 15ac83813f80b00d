using System.Collections.Generic;

namespace Selnevel.IJ.Common.View.Properties
{
    /// <summary>
    /// Holder of the constants of the common view layer.
    /// </summary>
    public static class CommonViewConstants
    {
        /// <summary>
        /// The constants the application set.
        /// </summary>
        public static ICommonViewConstants Constants { get; set; }

        /// <summary>
        /// LCIDs of the languages written right to left; none until constants are set.
        /// </summary>
        public static List<string> RTLLangIDList => Constants?.RTLLangIDList ?? new List<string>();
    }
}
