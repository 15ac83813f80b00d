/*
 * Runs the normal startup with debug extras: it first checks for the debug module, then, after the
 * normal initialization, reads the OfflineMode launch parameter into DebugSettings. When offline
 * mode is on, the use-case factory takes the offline service and DLL wrapper tables, and the
 * window title gains the offline data path. NormalMode.Run calls Initialize before
 * CreateAndShowWindow, and that order matters here because the factory choice reads the flag that
 * Initialize sets.
 */
using System.Collections.Generic;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.ESetup.AppModel.Factories;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Debug.Properties;
using Selnevel.IJ.ESetup.View.Windows;


namespace Selnevel.IJ.ESetup.App.ExeModes
{

    internal class DebugMode : NormalMode
    {
        protected override void Run(List<ESetupExeParam> exeParamList)
        {
            ShutdownIfDebugDllNotFound();

            base.Run(exeParamList);
        }

        protected override void Initialize(List<ESetupExeParam> exeParamList)
        {
            base.Initialize(exeParamList);
            // Set Debug Mode Parameters
            var offlineParam = exeParamList?.Find(x => x.ParamName == ExeParamName.OfflineMode);
            SetOfflineMode(offlineParam);

        }

        protected override void CreateAndShowWindow()
        {
            // Only the service and DLL wrapper tables switch with offline mode; the use-case types
            // and wrapper arguments stay the normal ones.
            var appUseCaseFactory = new ESetupUseCaseFactory(AppModelDictionaries.UseCaseTypeDictionary, DebugSettings.IsOfflineMode ? DebugDictionaries.OfflineUseCaseServiceTypeDictionary : AppModelDictionaries.UseCaseServiceTypeDictionary, DebugSettings.IsOfflineMode ? DebugDictionaries.OfflineServiceDllWrapperTypeDictionary : AppModelDictionaries.ServiceDllWrapperTypeDictionary, AppModelDictionaries.DllWrapperArgsDictionary);
            var viewModelFactory = new ViewModelFactory(Properties.AppDictionaries.ViewModelRouteNavigatorTypeDictionary, Properties.AppDictionaries.ViewModelESetupUseCaseTypeDictionary, appUseCaseFactory);
            // Registered as in normal mode, so the use cases end (firewall rule, installer, search)
            // when the app closes.
            Common.AppModel.Base.AppCloseProcessor.RegistProcess(() =>
            {
                viewModelFactory.Cleanup();
            });

            var window = new MainWindow(viewModelFactory);
            window.ShowTopView();
            window.Title += CreateDebugModeTitle();
        }

        private static void SetOfflineMode(ESetupExeParam offlineModeParam)
        {
            // TryParse accepts "true" in any letter case; a missing value or any other text leaves
            // isOfflineMode false.
            bool.TryParse(offlineModeParam?.ParamValue, out bool isOfflineMode);
            DebugSettings.IsOfflineMode = isOfflineMode;
            // The path is read from user settings whether or not offline mode is on.
            DebugSettings.OfflineModeFilePath = Properties.Settings.Default.OfflineModePath;

            if (isOfflineMode)
            {
                Selnevel.IJ.Common.Utility.CrossModelHandler.TraceLog("RunOfflineMode:" + DebugSettings.OfflineModeFilePath);
            }
        }

        private static string CreateDebugModeTitle()
        {
            string title = string.Empty;
            if (DebugSettings.IsOfflineMode)
            {
                title += " OfflineMode:" + DebugSettings.OfflineModeFilePath;
            }

            return title;
        }
    }
}
