/*
 * Shared launch sequence for every mode. The public Run fills AppSettingHandler with constants,
 * with settings built from the parsed launch parameters, and with dictionaries. It then detects a
 * store-app launch, deletes a leftover download file and hands the converted list to the mode's
 * own Run. The static helpers set up the operation log, development-only packet capture and GIF
 * loading, and each mode calls the ones it needs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Selnevel.IJ.Common.Logger;
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.Common.App.AutoLog;

namespace Selnevel.IJ.ESetup.App.ExeModes
{

    internal abstract class ESetupExeModeBase : Selnevel.IJ.Common.App.Launch.IExeMode<ExeMode, ExeParamName>
    {
        public void Run(IEnumerable<Selnevel.IJ.Common.App.Launch.ExeParam<ExeMode, ExeParamName>> exeParams)
        {
            AppSettingHandler.SetConstants(new Properties.AppConstants());

            var list = exeParams.ToList().ConvertAll(e => new ESetupExeParam(e));
            AppSettingHandler.SetSettings(new Properties.AppSettings(list));
            AppSettingHandler.SetDictionaries(new Properties.AppDictionaries());

            // The store app starts the setup with its user name and integration folder, which
            // name the folder of its JSON hand-off file. It is read only now: reading it sets up
            // AppModelDictionaries, which takes the cnwwapi account from the settings. The launch
            // counts as the store app's even when the file can't be read, so that the first screen
            // reports the failure to it.
            var userName = Properties.AppSettings.ExtractParamValue(list, ExeParamName.UserName);
            var integrationFolderName = Properties.AppSettings.ExtractParamValue(list, ExeParamName.INTEGRATIONFOLDERNAME);
            // Both values must be non-empty. Length is read directly, so ExtractParamValue has to
            // return a string, not null, for an absent parameter.
            if (userName.Length > 0 && integrationFolderName.Length > 0)
            {
                ESetupJsonHandler.IsLaunchFromUluru = true;
                ESetupJsonHandler.ReadJson(userName, integrationFolderName);
            }

            ESetupDLSrcDstMakeHandler.DeleteDLFile();

            Run(list);
        }

        protected static void InitializeLogger()
        {
            string logFilePath = null;
            try
            {
                string logOutputPath = Properties.AppConstants.LogOutputPath;
                // Outside the development version logFilePath stays null, and the logger is
                // created with no file.
                if (AppSettingHandler.IsDevelopmentVersion)
                {
                    // The name stamps the launch from two-digit year to second, so two launches in
                    // the same second share one name, and File.Create empties the earlier log.
                    string logFileName = "ESetup_OperationLog_" + DateTime.Now.ToString("yyMMddHHmmss", CultureInfo.CurrentCulture) + ".csv";
                    logFilePath = Path.Combine(logOutputPath, logFileName);
                    using (FileStream fs = File.Create(logFilePath))
                    {
                        fs.Close();
                    }

                    // The header is Japanese text, written in Shift_JIS and appended to the empty
                    // file just created.
                    Encoding encoding = Encoding.GetEncoding("Shift_JIS");
                    using (var sw = new StreamWriter(logFilePath, true, encoding))
                    {
                        sw.WriteLine("年月日,時分秒,実行時間(ミリ秒),スレッドID,モジュール名,クラス名,メソッド名,Input,Output, Return,任意の文字列");
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in creating or writing the file falls back to a logger without a
                // file, so startup goes on.
                logFilePath = null;
            }

            LoggerFactory.Initialize(new Common.Logger.LogHandler(logFilePath) , new AutoLogProxyFactory());
        }

        protected static void InitializePacketLogger()
        {
            if (!AppSettingHandler.IsDevelopmentVersion) { return; }

            // The capture takes the tool path, adapter and arguments from user settings and the
            // same app-data folder as the operation log, and it starts as soon as it is set up.
            CrossModelHandler.InitializePacketLogger(new PacketLogger(
                Properties.Settings.Default.TsharkPath,
                Properties.Settings.Default.TsharkAdapterName,
                Properties.Settings.Default.TsharkArgs,
                Properties.AppConstants.LogOutputPath));

            CrossModelHandler.StartPacketCapture();
        }

        protected static void InitializeGIFAnimation()
        {
            // The GIF folder is resolved beside the executable, not from the current directory.
            AnimationGIFControl.LoadGifFile(Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources", "GIF"));
        }

        protected void ShutdownIfDebugDllNotFound()
        {
            // DebugModuleName is a bare file name, so File.Exists looks for it in the current
            // directory.
            if(!File.Exists(Properties.AppConstants.DebugModuleName))
            {
                Application.Current.Shutdown();
            }
        }

        protected abstract void Run(List<ESetupExeParam> exeParamList);
    }
}
