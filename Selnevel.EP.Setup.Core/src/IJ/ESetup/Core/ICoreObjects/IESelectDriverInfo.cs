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

        /// <summary>
        /// Whether the package driver's PDL list has already been merged into the selection, so
        /// the merge runs once.
        /// </summary>
        bool IsPdlListMerged { get; set; }

        /// <summary>
        /// Default PDL of the package driver, used when the selected default is not in the package.
        /// </summary>
        int PackageDefaultPdl { get; set; }

        /// <summary>
        /// PDLs left out of the installation (for example FAX when the printer has no FAX unit).
        /// </summary>
        IList<int> IgnoredPdlList { get; }

        /// <summary>
        /// PDLs the package driver provides.
        /// </summary>
        IList<int> PackagePdlList { get; }

        /// <summary>
        /// Installer paths whose certificates are checked before the installation.
        /// </summary>
        IList<string> InstallerPathList { get; }

        /// <summary>
        /// Whether the printer model has the FAX function.
        /// </summary>
        bool IsSupportFAX { get; set; }
    }
}
