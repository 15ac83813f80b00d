using System.Collections.Generic;

namespace Selnevel.IJ.ESetup.Core.ICoreObjects
{
    /// <summary>
    /// Selection state for the driver dialog. The two lists are get-only, so callers fill them in
    /// place.
    /// </summary>
    public interface IESelectDriverInfo
    {
        bool IsShowDialog { get; set; }
        string DriverPath { get; set; }
        string IpAddress { get; set; }
        uint LangID { get; set; }
        int DefaultPdl { get; set; }
        IList<int> SelectedPdlList { get; }
        IList<string> InstalledPrinterList { get; }
        string DefaultPrinter { get; set; }
    }
}
