using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Utility.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.App.ExeModes;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.ESetup.View.Properties;
using Resources = Selnevel.IJ.ESetup.View.Properties.Resources;

namespace Selnevel.IJ.ESetup.App.Properties
{
    /// <summary>
    /// Application settings class which provides all settings for this app.
    /// </summary>
    internal class AppSettings : ICommonViewSettings,
                                 ICommonViewModelSettings,
                                 ICommonAppModelSettings,
                                 IUtilitySettings,
                                 IViewSettings,
                                 IViewModelSettings,
                                 Selnevel.IJ.ESetup.AppModel.Properties.IAppModelSettings
    {
        /// <summary>
        /// Application initialization
        /// </summary>
        /// <param name="exeParams">program paramters</param>
        public AppSettings(IEnumerable<ESetupExeParam> exeParams)
        {
            // The language is set first, so resource lookups later in startup use the chosen
            // culture.
            SetLangID(exeParams);

            // Sets the login user account.
            var paramValueOfLoginUserAccount = ExtractParamValue(exeParams, ExeParamName.LoginUserAccount);

            // An absent parameter becomes an empty string; if that key has no entry, Standard (a
            // limited user) is kept.
            if (AppDictionaries.LoginUserAccountDictionary.TryGetValue(paramValueOfLoginUserAccount, out AccountType loginUserAccountType))
            {
                LoginUserAccount = loginUserAccountType;
            }

            // Sets the new Destination region
            var exeResidence = exeParams?.FirstOrDefault(x => x?.ParamName == ExeParamName.Residence);
            // With no Residence argument the "america" default is kept.
            ExeResidence = exeResidence?.ParamValue ?? ExeResidence;
            // Only "asia_jp" yields market "jp"; every other value, including the "america"
            // default, yields "ml", so the "jp" initializer never survives construction.
            Market = ExeResidence == "asia_jp" ? "jp" : "ml";
        }

        #region Properties

        /// <summary>
        /// Gets or sets the language of current execution file.
        /// </summary>
        public string ExeLangID { get; set; } = CultureSettingHandler.CurrentLangID;

        /// <summary>
        /// Gets or sets the ExeLangCultureID
        /// </summary>
        public string ExeLangCultureID { get; set; } = CultureInfo.CurrentCulture.Name;

        /// <summary>
        /// Gets or sets the exe Residence
        /// </summary>
        public string ExeResidence { get; set; } = "america";

        /// <summary>
        /// Gets or sets the Market
        /// </summary>
        public string Market { get; set; } = "jp";

        /// <summary>
        /// Gets or sets the waiting time. (ms)
        /// </summary>
        public int WaitTimeForAutoNavigated { get; set; } = 1500;

        /// <summary>
        /// Gets or sets the waiting time. (ms)
        /// </summary>
        public int WaitTimeForConnectionSuccess { get; set; } = 3000;

        /// <summary>
        /// Gets or sets the waiting time. (ms)
        /// </summary>
        public int TimeoutForPrinterSearchAfterCLS { get; set; } = 120000;        //120000ms = 2 min

        /// <summary>
        /// Gets or sets the waiting time. (ms)
        /// </summary>
        public int TimeoutForNetworkPrinter { get; set; } = 60000;        //60000ms = 1 min

        /// <summary>
        /// Gets or sets the application window handle.
        /// </summary>
        public IntPtr ApplicationWindowHandle { get; set; } = IntPtr.Zero;

        /// <summary>
        /// Gets or sets the login user account.
        /// </summary>
        public AccountType LoginUserAccount { get; set; } = AccountType.Standard;

        /// <summary>
        /// Gets or sets the WaitTimeForApPassCheck (ms).
        /// </summary>
        public int WaitTimeForApPassCheck { get; set; } = 500;
        
        /// <summary>
        /// Gets or sets the WaitTimeForDriverInstallProgress (ms) for win7.
        /// </summary>
        public int WaitTimeForDriverInstallProgressForWin7 { get; set; } = 300000;

        /// <summary>
        /// Gets or sets the WaitTimeForDriverInstallProgress (ms) for win8 and later.
        /// </summary>
        public int WaitTimeForDriverInstallProgressForWin8Later { get; set; } = 180000;

        /// <summary>
        /// Gets or sets the WaitTimeForQueueCreatingProgress (ms).
        /// </summary>
        public int WaitTimeForQueueCreatingProgress { get; set; } = 120000;

        /// <summary>
        /// Gets or sets the WaitTimeForEndProgress (ms).
        /// </summary>
        public int WaitTimeForEndProgress { get; set; } = 1500;

        /// <summary>
        /// Gets or sets TimerForUSBConnectManualDlg.
        /// number invokes to check the COM port exist (= 180000 / 300) 
        /// </summary>
        public int TimerForUSBConnectManualDlg { get; set; } = 180000;

        /// <summary>
        /// Gets or sets Timeout for Search All Printers
        /// </summary>
        public int TimeoutForSearchAllPrinters { get; set; } = 30000;

        /// <summary>
        /// Gets or sets the standard value of the radio wave level
        /// </summary>
        public int RadioAntennaLevelLow { get; set; } = 39;
        /// <summary>
        /// Upper counterpart of RadioAntennaLevelLow, set to 79 against 39.
        /// </summary>
        public int RadioAntennaLevelHigh { get; set; } = 79;

        /// <summary>
        /// Gets whether the application was launched by the store app ("Uluru"): the flag that
        /// ESetupJsonHandler keeps once the store app's switches named its JSON folder.
        /// </summary>
        public bool IsUluruLaunch => Selnevel.IJ.ESetup.AppModel.ESetupAppModels.ESetupJsonHandler.IsLaunchFromUluru;
        #endregion

        #region Private Method
        
        /// <summary>
        /// Set along Id form exe params.
        /// </summary>
        /// <param name="exeParams">program paramters</param>
        private void SetLangID(IEnumerable<ESetupExeParam> exeParams)
        {
            // Only the first LangID parameter counts; a missing or non-numeric value leaves the
            // current culture.
            var langId = exeParams?.FirstOrDefault(x => x.ParamName == ExeParamName.LangID)?.ParamValue;
            if (int.TryParse(langId, out int id))
            {
                // Changes Resources.Culture, which the next two lines read back.
                CultureSettingHandler.SetLangID<Resources>(id);
                // The LCID is formatted with the invariant culture, so the digits do not depend on
                // the culture just set.
                ExeLangID = Resources.Culture?.LCID.ToString(CultureInfo.InvariantCulture) ?? ExeLangID;
                ExeLangCultureID = Resources.Culture?.Name ?? ExeLangCultureID;
            }
        }

        /// <summary>
        /// Extract program param from exeParams by ParamName.
        /// </summary>
        /// <param name="exeParams">program paramters</param>
        /// <param name="paramName">program name</param>
        /// <returns></returns>
        internal static string ExtractParamValue(IEnumerable<ESetupExeParam> exeParams, ExeParamName paramName)
        {
            // Never returns null, so the result can be used directly as a dictionary key.
            var paramValue = exeParams?.FirstOrDefault(ep => ep?.ParamName == paramName)?.ParamValue
                            ?? string.Empty;
            return paramValue;
        }
        #endregion
    }
}
