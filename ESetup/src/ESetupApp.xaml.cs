using System;
using System.Reflection;
using System.Windows;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.View.Windows;
using Selnevel.IJ.ESetup.AppModel;
using Selnevel.IJ.ESetup.App.Properties;
using Resources = Selnevel.IJ.ESetup.View.Properties.Resources;

namespace Selnevel.IJ.ESetup.App
{
    /// <summary>
    /// ESetupApp.xaml の相互作用ロジック
    /// </summary>
    public partial class ESetupApp
    {
        /// <summary>
        /// Defines the common application
        /// </summary>
        private static readonly CommonApp<ExeMode, ExeParamName> CommonApp =
            new CommonApp<ExeMode, ExeParamName>(AppDictionaries.ExeModeDictionary,
                                                 AppDictionaries.ExeModeTypeDictionary,
                                                 AppDictionaries.ExeParamDictionary,
                                                 AppDictionaries.ExeParamNameValueConditionDictionary);

        /// <summary>
        /// Application entry point.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The splash image is loaded from the assembly that holds the View resources, not from
            // this executable's assembly.
            var splashScreen = new SplashScreen(typeof(Resources).GetTypeInfo().Assembly, "\\Resources\\PNG\\SplashScreen.png");
            // Passing true lets the splash close by itself once the first window is shown.
            splashScreen.Show(true);
            try
            {
                // Close processes are registered before the app runs so that the finally block can
                // execute them even when startup throws.
                AppModel.ESetupAppModels.ESetupCloseProcesses.RegisterCloseProcess();

                var app = new ESetupApp();
                app.Startup += App_Startup;
                app.InitializeComponent();
                app.Run();
            }
            catch(Exception ex)
            {
                // Any exception escaping the app is logged rather than rethrown, so the finally
                // block still runs the close tasks and a pending reboot.
                CrossModelHandler.TraceLog("Error Close / Exception : " + ex.Message + " / source : " + ex.Source + " / stackTrace : " + ex.StackTrace, nameof(Main));

                // Each inner exception is logged in turn, innermost last.
                for (var exc = ex.InnerException; exc != null; exc = exc.InnerException)
                {
                    CrossModelHandler.TraceLog("Error Close / InnerException : " + exc.Message + " / source : " + exc.Source + " / stackTrace : " + exc.StackTrace, nameof(Main));
                }
            }
            finally
            {
                // Runs on both normal exit and failure.
                AppCloseProcessor.Execute();

                // The reboot comes after the close tasks so they finish before the PC restarts.
                if (MainWindowBase.IsNeedReboot)
                {
                    CommonApp.RebootPC();
                }
            }
        }

        /// <summary>
        /// Handles the Startup event of the App control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="StartupEventArgs"/> instance containing the event data.</param>
        private static void App_Startup(object sender, StartupEventArgs e)
        {
            // With no arguments there is no mode to run: WPF gives an empty array rather than
            // null, and without a window the application would never end.
            if (e?.Args == null || e.Args.Length == 0)
            {
                Current.Shutdown();
                return;
            }

            CommonApp.Run(e.Args);
        }
    }
}
