/*
 * Opens a capture window instead of the main window, after checking for the debug module and
 * setting up logging and GIF loading; no packet capture is started. The callback handed to the
 * window switches the view resource culture to the given language and replaces the app settings
 * with ones built from that language parameter alone.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Selnevel.IJ.Common.Logger;
using Selnevel.IJ.ESetup.Debug.Properties;
using Selnevel.IJ.ESetup.View;


namespace Selnevel.IJ.ESetup.App.ExeModes
{
    internal class CaptureMode : ESetupExeModeBase
    {
        protected override void Run(List<ESetupExeParam> exeParamList)
        {
            ShutdownIfDebugDllNotFound();

            InitializeLogger();

            InitializeGIFAnimation();

            DebugSettings.IsCaptureMode = true;
            var window = new CaptureModeWindow(Properties.AppDictionaries.ViewModelNameScreenIdDictionary, Properties.AppDictionaries.PopupScreenIdDictionary, Properties.AppDictionaries.MessageBoxScreenIdDictionary,
                lcid =>
                {
                    ChangeAppSettingsForCaptureMode(lcid);
                });

            window.Show();
        }

        private static void ChangeAppSettingsForCaptureMode(int langID)
        {
            Selnevel.IJ.Common.App.CultureSettingHandler.SetLangID<Selnevel.IJ.ESetup.View.Properties.Resources>(langID);

            // Invariant formatting keeps the ID in plain digits, e.g. 1033 becomes "1033".
            var langIDParam = ESetupExeParam.CreateInstance(ExeParamName.LangID, langID.ToString(CultureInfo.InvariantCulture));
            AppSettingHandler.SetSettings(new Properties.AppSettings(new List<ESetupExeParam> { langIDParam }));
        }
    }

}
