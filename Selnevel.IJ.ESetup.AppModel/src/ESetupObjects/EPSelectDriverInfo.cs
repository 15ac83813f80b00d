/*
 * Holds driver-selection settings. The constructor fixes whether the dialog is shown and resets
 * the scalar values, and the PDL, printer and installer lists start empty with setters limited to
 * this assembly. IsShowDialog is the value that ESetupOnlineProcessUseCase reports from the last
 * stored IESelectDriverInfo.
 */
#region using
using System.Collections.Generic;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
#endregion

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    #region EPSelectDriverInfo
    /// <summary>
    /// Driver selection related information object.
    /// </summary>
    public class EPSelectDriverInfo : IESelectDriverInfo
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EPSelectDriverInfo" /> class.
        /// </summary>
        /// <param name="showDialog">ShowDialog</param>
        public EPSelectDriverInfo(bool showDialog)
        {
            // The dialog flag is the only value taken from the caller; every other value starts at
            // a fixed default.
            this.IsShowDialog = showDialog;
            this.IsPdlListMerged = false;
            // LangID is 0 until it is set, just as DefaultPdl and PackageDefaultPdl are 0 below.
            this.LangID = 0;

            // DriverPath and IpAddress start empty, while DefaultPrinter is not assigned and stays
            // null.
            this.DriverPath = string.Empty;
            this.IpAddress = string.Empty;
            this.DefaultPdl = default(int);
            this.PackageDefaultPdl = default(int);
            // FAX support is off until it is set, so a caller that never sets it gets no FAX
            // handling from this object.
            this.IsSupportFAX = false;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets show dialog(or not).
        /// </summary>
        public bool IsShowDialog { get; set; }

        /// <summary>
        /// Gets a list of merged PDL ids.
        /// </summary>
        public bool IsPdlListMerged { get; set; }

        /// <summary>
        /// Gets language ID.
        /// </summary>
        public uint LangID { get; set; }

        /// <summary>
        /// Gets driver path.
        /// </summary>
        public string DriverPath { get; set; }

        /// <summary>
        /// Gets IP address.
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets default PDL.
        /// </summary>
        public int DefaultPdl { get; set; }

        /// <summary>
        /// Gets PDL Name for Package Driver not reflected PrintUIEntry by Generic Selnevel PCL6 Driver.
        /// </summary>
        public int PackageDefaultPdl { get; set; }

        /// <summary>
        /// Gets a list of selected PDL ids.
        /// </summary>
        public IList<int> SelectedPdlList { get; internal set; } = new List<int>();

        /// <summary>
        /// Gets a list of ignored PDL ids.
        /// </summary>
        public IList<int> IgnoredPdlList { get; internal set; } = new List<int>();

        /// <summary>
        /// Gets a list of package driver PDL ids.
        /// </summary>
        public IList<int> PackagePdlList { get; internal set; } = new List<int>();

        /// <summary>
        /// Gets an installed printer names. e.g.[Selnevel TR8500 series.Printer, Selnevel TR8500 seires.Printer_FAX]
        /// </summary>
        public IList<string> InstalledPrinterList { get; internal set; } = new List<string>();

        /// <summary>
        /// Gets a list of failure pdl installer path.
        /// </summary>
        public IList<string> InstallerPathList { get; internal set; } = new List<string>();

        /// <summary>
        /// Gets default printer
        /// </summary>
        public string DefaultPrinter { get; set; }

        /// <summary>
        /// Gets a value indicating whether this printer model supports FAX function or not
        /// </summary>
        public bool IsSupportFAX { get; set; }
        #endregion
    }
    #endregion
}
