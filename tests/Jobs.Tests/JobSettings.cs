using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Utility.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.App.Properties;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Jobs.Tests
{
    /// <summary>
    /// The settings of a run, as the command line and the user settings would give them
    /// (AppSettings can't be loaded here: it reads the WPF-bound AppDictionaries). The waits
    /// are short so that a job's timers pass quickly.
    /// </summary>
    internal sealed class JobSettings : IAppModelSettings, IViewModelSettings, ICommonViewModelSettings, ICommonAppModelSettings, IUtilitySettings
    {
        public IntPtr ApplicationWindowHandle { get; set; }
        public string Market { get; set; } = "jp";
        public AccountType LoginUserAccount { get; set; } = AccountType.Admin;
        public int WaitTimeForConnectionSuccess { get; set; } = 10;
        public int TimeoutForPrinterSearchAfterCLS { get; set; } = 3000;
        public int TimeoutForNetworkPrinter { get; set; } = 3000;
        public int WaitTimeForApPassCheck { get; set; } = 10;
        public int WaitTimeForDriverInstallProgressForWin7 { get; set; } = 10;
        public int WaitTimeForDriverInstallProgressForWin8Later { get; set; } = 10;
        public int WaitTimeForQueueCreatingProgress { get; set; } = 10;
        public int WaitTimeForEndProgress { get; set; } = 10;
        public int TimerForUSBConnectManualDlg { get; set; } = 100;
        public int TimeoutForSearchAllPrinters { get; set; } = 3000;
        public int RadioAntennaLevelLow { get; set; } = 30;
        public int RadioAntennaLevelHigh { get; set; } = 70;
        public bool IsUluruLaunch { get; set; }
        public string ExeLangCultureID { get; set; } = "ja-JP";
        public int WaitTimeForAutoNavigated { get; set; } = 10;
        public string ExeLangID { get; set; } = "1041";

        /// <summary>
        /// Sets this object into every layer, as AppSettingHandler.SetSettings does.
        /// </summary>
        public void SetIntoLayers()
        {
            CommonViewModelSettings.Settings = this;
            CommonAppModelSettings.Settings = this;
            UtilitySettings.Settings = this;
            ViewModelSettings.Settings = this;
            AppModelSettings.Settings = this;
        }
    }

    /// <summary>
    /// The dictionaries of a run (the rows AppDictionaries holds can't be loaded here): the
    /// download folders and the application lists of the stand-in download server.
    /// </summary>
    internal sealed class JobDictionaries : IAppModelDictionaries, IViewModelDictionaries
    {
        public IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary { get; set; } = new Dictionary<DLProcessType, string>
        {
            { DLProcessType.LATEST, "LATEST_XML" },
            { DLProcessType.APPXML, "APP_XML" },
            { DLProcessType.APPMODULE, "APP_MODULE" },
            { DLProcessType.SENDDETAILS, "SendDetails" },
        };

        public IReadOnlyList<string> RequiredJPAppList { get; set; } = new List<string> { "E001", "E003" };
        public IReadOnlyList<string> RequireOverseadAppList { get; set; } = new List<string> { "E002", "E004" };
        public IReadOnlyList<string> JPAppIgnoreList { get; set; } = new List<string> { "NSPH", "AWI_", "E002", "E004" };
        public IReadOnlyList<string> OverseadAppIgnoreList { get; set; } = new List<string> { "NSPH", "AWI_", "E001", "E003" };
        public IReadOnlyDictionary<string, string> DriverAppDictionary { get; set; } = new Dictionary<string, string>
        {
            { "E001", "SFP" }, { "E002", "SFP" }, { "E003", "MFP" }, { "E004", "MFP" },
        };

        public IReadOnlyDictionary<string, string> ESPIniPathDictionary { get; set; } = new Dictionary<string, string>
        {
            { "ja-JP", "Japanese" }, { "en-US", "English" },
        };

        public IReadOnlyList<string> ESPNotSupportLangIDList { get; set; } = new List<string>();
        public IReadOnlyList<string> ESPNotSupportRegionList { get; set; } = new List<string>();
        public IReadOnlyDictionary<string, Dictionary<string, string>> UrlDictionary { get; set; } = new Dictionary<string, Dictionary<string, string>>();
        public IReadOnlyDictionary<ESPControlType, string> ESPDefaultResouceDictionary { get; set; } = new Dictionary<ESPControlType, string>();

        /// <summary>
        /// Sets this object into the layers, as AppSettingHandler.SetDictionaries does.
        /// </summary>
        public void SetIntoLayers()
        {
            ViewModelDictionaries.Dictionaries = this;
            AppModelDictionaries.Dictionaries = this;
        }
    }
}
