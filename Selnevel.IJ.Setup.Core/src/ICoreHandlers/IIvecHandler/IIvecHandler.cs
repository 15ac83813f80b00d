namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler
{
    using System;
    using Core = Selnevel.IJ.Setup.Core;
    using System.Collections.Generic;

    /// <summary>
    /// Ink information data.
    /// </summary>
    public interface IInkInfoData
    {
        /// <summary>
        /// Gets or sets the ink color name.
        /// </summary>
        string InkColorName { get; set; }

        /// <summary>
        /// Gets or sets the ink status.
        /// </summary>
        string InkStatus { get; set; }

        /// <summary>
        /// Gets or sets the ink order.
        /// </summary>
        int InkOrder { get; set; }
    }

    /// <summary>
    /// Defines interface for Ivec Hanlder.
    /// </summary>
    internal interface IIvecHandler
    {
        /// <summary>
        /// Sets the configuration without start job.
        /// </summary>
        /// <param name="mainStatus">The main status.</param>
        /// <param name="supportParam">The support parameter.</param>
        /// <param name="currentSupportCode">The current support code.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>True is except job reserved.</returns>
        bool SetConfigurationWithoutStartJob(string mainStatus, string supportParam, string currentSupportCode, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>
        /// Gets the print service status.
        /// </summary>
        /// <param name="ivecTagList">The ivec tag list.</param>
        /// <param name="readDataListWithIvecTag">The read data list with ivec tag.</param>
        /// <param name="filter">The filter.</param>
        /// <returns>Getting status result.</returns>
        bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>
        /// Gets the device service status.
        /// </summary>
        /// <param name="ivecTagList">The ivec tag list.</param>
        /// <param name="readDataListWithIvecTag">The read data list with ivec tag.</param>
        /// <returns>Gettig status result</returns>
        bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>
        /// Get device service configuration.
        /// </summary>
        /// <param name="ivecTagList">The ivec tag list.</param>
        /// <param name="readDataListWithIvecTag">The read data list with ivec tag.</param>
        /// <returns>Gettig device service configuration result</returns>
        bool GetDeviceServiceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>
        /// Sets the device service configuration.
        /// </summary>
        /// <param name="tagName">Name of the tag.</param>
        /// <param name="param">The parameter.</param>
        /// <returns>Setting configuration result.</returns>
        bool SetDeviceServiceConfiguration(string tagName, string param);

        /// <summary>
        /// Gets the device service capability.
        /// </summary>
        /// <param name="ivecTagList">The ivec tag list.</param>
        /// <param name="readDataListWithIvecTag">The read data list with ivec tag.</param>
        /// <returns>Getting device service capability result.</returns>
        bool GetDeviceServiceCapability(List<string> ivecTagList, out Dictionary<string, bool> readDataListWithIvecTag);
    }
}
