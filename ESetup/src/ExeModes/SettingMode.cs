/*
 * Stores the launch parameters as configuration, prints the resulting configuration to the parent
 * process's console and shuts down without opening a window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Selnevel.IJ.ESetup.App.Properties;

namespace Selnevel.IJ.ESetup.App.ExeModes
{
    internal class SettingMode : ESetupExeModeBase
    {
        protected override void Run(List<ESetupExeParam> exeParamList)
        {
            AppSettingHandler.SetConfigurations(exeParamList);

            // -1 attaches to the console of the parent process.
            NativeMethods.AttachConsole(-1);
            Console.WriteLine(AppSettingHandler.ConvertConfigurationsToString());

            Application.Current.Shutdown();
        }
    }
}
