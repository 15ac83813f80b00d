using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Utility.Properties;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.ESetup.App.ExeModes;
using Selnevel.IJ.ESetup.App.Properties;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.View.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.AppModel.Operator.PrinterOperator;
using Selnevel.IJ.Common.AppModel.Operator.PrinterInformationOperator;
using Resources = Selnevel.IJ.ESetup.View.Properties.Resources;

namespace Selnevel.IJ.ESetup.App
{
    /// <summary>
    /// Provides methods for application settings.
    /// </summary>
    internal class AppSettingHandler
    {
        /// <summary>
        /// Sets the application configurations.
        /// </summary>
        /// <param name="exeParams">Parameters passed when executing app</param>
        internal static void SetConfigurations(IEnumerable<ESetupExeParam> exeParams)
        {
            // A null sequence is rejected here; null items inside it are tolerated by the
            // null-conditional lookups below.
            if (exeParams == null)
            {
                throw new ArgumentNullException(nameof(exeParams));
            }

            // Copied to a List so it can be searched once per known parameter without
            // re-enumerating the caller's sequence.
            var exeParamList = new List<ESetupExeParam>(exeParams);

            #region Check "Default" argument

            // A "Default" argument overrides every other argument: the settings are reset and
            // nothing else is applied or saved here.
            if (exeParamList.Exists(x => x?.ParamName == ExeParamName.Default))
            {
                Settings.Default.Reset();
                return;
            }

            #endregion

            // If parameters is not "Default" mode.
            foreach (var exeParamName in AppDictionaries.ExeParamSettingDictionary.Keys)
            {
                // Only names listed in ExeParamSettingDictionary are applied; for a name given
                // twice, the first occurrence wins.
                var ep = exeParamList?.Find(x => x?.ParamName == exeParamName);
                // A missing parameter passes null, which leaves the stored setting unchanged.
                SetConfiguration(exeParamName, ep?.ParamValue);
            }

            // ensure to persist settings permanently
            Settings.Default.Save();
        }

        /// <summary>
        /// Converts the setting of the application to a string.
        /// </summary>
        /// <returns>Application configuration as a string</returns>
        internal static string ConvertConfigurationsToString()
        {
            //// Convert from ESetupExeParam list to string.
            var exeParams = ConvertConfigurationsToExeParamList();

            // Each parameter is joined using its own ToString, for example "a, b, c" for three
            // settings.
            return string.Join(", ", exeParams);
        }

        /// <summary>
        /// Gets the configuration in current session. (for debug)
        /// </summary>
        /// <param name="exeParamName">Parameter's name</param>
        /// <returns>Configuration</returns>
        internal static object GetConfiguration(ExeParamName exeParamName)
        {
            // Only names mapped to a setting property can be read; any other name throws with the
            // name as the message.
            if (!AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out string propertyName))
            {
                throw new ArgumentException(exeParamName.ToString());
            }

            // Returns the current in-memory value, which may not be saved yet.
            return Settings.Default[propertyName];
        }

        /// <summary>
        /// Sets the constants.
        /// </summary>
        /// <param name="appConstants">Application constants</param>
        internal static void SetConstants(AppConstants appConstants)
        {
            // The same constants object is shared by every layer, so each layer reads identical
            // values.
            CommonViewConstants.Constants = appConstants;
            UtilityConstants.Constants = appConstants;

            ViewConstants.Constants = appConstants;

            ViewModelConstants.Constants = appConstants;

            AppModelConstants.Constants = appConstants;
        }

        /// <summary>
        /// Sets the settings.
        /// </summary>
        /// <param name="appSettings">Application settings</param>
        internal static void SetSettings(AppSettings appSettings)
        {
            // One AppSettings instance serves every layer's settings interface, so a change made
            // through one layer is seen by all.
            CommonViewSettings.Settings = appSettings;
            CommonViewModelSettings.Settings = appSettings;
            CommonAppModelSettings.Settings = appSettings;

            UtilitySettings.Settings = appSettings;

            ViewSettings.Settings = appSettings;

            ViewModelSettings.Settings = appSettings;

            AppModelSettings.Settings = appSettings;

            // Resource strings are copied after the settings are assigned, so they use the culture
            // already chosen by SetLangID.
            SetAppModelResources();
        }

        /// <summary>
        /// Sets the dictionaries.
        /// </summary>
        /// <param name="appDictionaries">Application dictionaries</param>
        internal static void SetDictionaries(AppDictionaries appDictionaries)
        {
            ViewDictionaries.Dictionaries = appDictionaries;

            ViewModelDictionaries.Dictionaries = appDictionaries;

            AppModelDictionaries.Dictionaries = appDictionaries;
        }

        /// <summary>
        /// Copies localized strings into the AppModel layer, which reads them from
        /// AppModelResources rather than from the View resources.
        /// </summary>
        internal static void SetAppModelResources()
        {
            AppModelResources.ProxyTitle = Resources.MSID_MSG_116;
            AppModelResources.ProxyDescription = Resources.MSID_MSG_117;

            AppModelResources.DesktopShortString =Resources.MSID_FILENAME_001;
            AppModelResources.StartMenuAppDLString = Resources.MSID_FILENAME_002;
            AppModelResources.StartMenuManualFolderString = Resources.MSID_FILENAME_003;
            AppModelResources.StartMenuWebManualString = Resources.MSID_FILENAME_004;
            AppModelResources.StartMenuLearnMorePrinterString = Resources.MSID_FILENAME_005;
            AppModelResources.DesktopShortWebManualString = Resources.MSID_FILENAME_006;
        }

        /// <summary>
        /// Converts the configuration from the setting file to ESetupExeParam list.
        /// </summary>
        /// <returns></returns>
        private static List<ESetupExeParam> ConvertConfigurationsToExeParamList()
        {
            var exeParams = new List<ESetupExeParam>();

            // Every setting property must have an entry in ExeParamSettingDictionary, or First
            // throws InvalidOperationException.
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                var propertyName = property.Name;

                // Convert the setting's name to ExeParam's name.
                var paramName = AppDictionaries.ExeParamSettingDictionary.First(x => x.Value == propertyName).Key;

                // Get the setting value from the setting file.
                var paramValue = Settings.Default[propertyName];

                // Create new ESetupExeParam instance.
                var exeParam = ESetupExeParam.CreateInstance(paramName, paramValue.ToString());

                // Add ESetupExeParam to using list.
                exeParams.Add(exeParam);
            }

            return exeParams;
        }

        /// <summary>
        /// Sets the configuration.
        /// </summary>
        /// <param name="exeParamName">Parameter's name</param>
        /// <param name="paramValue">Parameter's value</param>
        private static void SetConfiguration(ExeParamName exeParamName, string paramValue)
        {
            #region Argument preprocess

            // Empty or whitespace values are ignored so that an absent argument never clears a
            // stored setting.
            if (string.IsNullOrWhiteSpace(paramValue))
            {
                return;
            }

            // Names without a setting mapping are ignored silently.
            if (!AppDictionaries.ExeParamSettingDictionary.TryGetValue(exeParamName, out string propertyName))
            {
                return;
            }

            #endregion

            #region Specific processes

            // Get the setting's type.
            var settingType = Settings.Default[propertyName].GetType();

            // Int32
            if (settingType == typeof(int) && int.TryParse(paramValue, out int @int))
            {
                // Update the value of the setting.
                Settings.Default[propertyName] = @int;
                // A value that does not parse as the setting's type is skipped and the old value
                // is kept; for example "abc" for an int setting changes nothing.
                return;
            }

            // Boolean
            if (settingType == typeof(bool) && bool.TryParse(paramValue, out bool @bool))
            {
                // Update the value of the setting.
                Settings.Default[propertyName] = @bool;
                // bool.TryParse accepts only "True" or "False" in any letter case, so "1" or "yes"
                // leaves the setting unchanged.
                return;
            }

            // String
            if (settingType == typeof(string))
            {
                // Update the value of the setting.
                Settings.Default[propertyName] = paramValue;
            }

            #endregion
        }

        /// <summary>
        /// Determines whether this instance is debugging.
        /// </summary>
        /// <returns>Boolean</returns>
        private static bool IsTmpFileForDebugExist()
        {
            // The marker file is looked up beside the running executable, not in the working
            // directory.
            var mainModuleFilePath = Process.GetCurrentProcess().MainModule.FileName;
            var currentDirectoryName = Path.GetDirectoryName(mainModuleFilePath);
            var path = Path.Combine(currentDirectoryName, AppConstants.DebugTmpFile);

            return File.Exists(path);
        }

        /// <summary>
        /// Gets a value indicating whether [debug mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [debug mode]; otherwise, <c>false</c>.
        /// </value>
        public static bool IsDevelopmentVersion { get; } = IsTmpFileForDebugExist();
    }
}
