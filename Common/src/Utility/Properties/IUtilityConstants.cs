using System.Collections.Generic;

namespace Selnevel.IJ.Common.Utility.Properties
{
    /// <summary>
    /// Constants the utility layer reads, set by the application at start.
    /// </summary>
    public interface IUtilityConstants
    {
        /// <summary>
        /// LCIDs of the languages written right to left.
        /// </summary>
        List<string> RTLLangIDList { get; }
    }
}
