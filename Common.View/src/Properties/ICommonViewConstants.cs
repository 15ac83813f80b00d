using System.Collections.Generic;

namespace Selnevel.IJ.Common.View.Properties
{
    /// <summary>
    /// Constants the application gives the common view layer.
    /// </summary>
    public interface ICommonViewConstants
    {
        /// <summary>
        /// LCIDs of the languages written right to left.
        /// </summary>
        List<string> RTLLangIDList { get; }
    }
}
