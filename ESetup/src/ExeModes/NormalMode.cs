/*
 * Standard launch. Initialize sets up the operation log, development-only packet capture and GIF
 * loading. CreateAndShowWindow then builds the use-case and view-model factories from the
 * app-model tables and opens the main window at its top view. Both steps are virtual so DebugMode
 * can extend them, and Run keeps them in that order.
 */
using System.Collections.Generic;
using Selnevel.IJ.ESetup.App.Properties;
using Selnevel.IJ.ESetup.AppModel.Factories;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Debug.Properties;
using Selnevel.IJ.ESetup.View.Windows;
using System.Windows;

namespace Selnevel.IJ.ESetup.App.ExeModes
{
    internal class NormalMode : ESetupExeModeBase
    {
        protected override void Run(List<ESetupExeParam> exeParamList)
        {
            Initialize(exeParamList);
            CreateAndShowWindow();
        }

        protected virtual void Initialize(List<ESetupExeParam> exeParamList)
        {
            InitializeLogger();

            InitializePacketLogger();

            InitializeGIFAnimation();
        }

        protected virtual void CreateAndShowWindow()
        {
            var appUseCaseFactory = new ESetupUseCaseFactory(AppModelDictionaries.UseCaseTypeDictionary, AppModelDictionaries.UseCaseServiceTypeDictionary, AppModelDictionaries.ServiceDllWrapperTypeDictionary, AppModelDictionaries.DllWrapperArgsDictionary);
            var viewModelFactory = new Common.ViewModel.Factories.ViewModelFactory(Properties.AppDictionaries.ViewModelRouteNavigatorTypeDictionary, Properties.AppDictionaries.ViewModelESetupUseCaseTypeDictionary, appUseCaseFactory);
            // Registering the cleanup with the close processor ties the factory's resources to
            // application shutdown.
            Common.AppModel.Base.AppCloseProcessor.RegistProcess(() =>
            {
                viewModelFactory.Cleanup();
            });

            var window = new MainWindow(viewModelFactory);
            window.ShowTopView();
        }
    }
}
