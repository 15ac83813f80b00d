using System;
using System.Collections.Generic;
using System.Diagnostics;
using Selnevel.IJ.Common.App.Launch;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.App
{
    /// <summary>
    /// Starts the application from its command line: the first argument names the exe mode,
    /// the rest are its parameters.
    /// </summary>
    /// <typeparam name="TExeMode">The application's exe modes.</typeparam>
    /// <typeparam name="TExeParamName">The application's parameter names.</typeparam>
    public class CommonApp<TExeMode, TExeParamName>
        where TExeMode : struct
        where TExeParamName : struct
    {
        private readonly IReadOnlyDictionary<string, TExeMode> exeModeDictionary;

        private readonly IReadOnlyDictionary<TExeMode, Type> exeModeTypeDictionary;

        private readonly IReadOnlyDictionary<string, TExeParamName> exeParamDictionary;

        private readonly IReadOnlyDictionary<TExeParamName, Predicate<string>> exeParamNameValueConditionDictionary;

        /// <summary>
        /// Creates the launcher over the application's dictionaries.
        /// </summary>
        /// <param name="exeModeDictionary">Mode switch to exe mode.</param>
        /// <param name="exeModeTypeDictionary">Exe mode to the class that runs it.</param>
        /// <param name="exeParamDictionary">Parameter switch to parameter name.</param>
        /// <param name="exeParamNameValueConditionDictionary">Parameter name to the check of its value.</param>
        public CommonApp(
            IReadOnlyDictionary<string, TExeMode> exeModeDictionary,
            IReadOnlyDictionary<TExeMode, Type> exeModeTypeDictionary,
            IReadOnlyDictionary<string, TExeParamName> exeParamDictionary,
            IReadOnlyDictionary<TExeParamName, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            this.exeModeDictionary = exeModeDictionary;
            this.exeModeTypeDictionary = exeModeTypeDictionary;
            this.exeParamDictionary = exeParamDictionary;
            this.exeParamNameValueConditionDictionary = exeParamNameValueConditionDictionary;
        }

        /// <summary>
        /// Creates the exe mode the first argument names and runs it with the valid parameters
        /// among the rest; invalid ones are logged and left out. Without arguments nothing runs,
        /// as the application is then already shutting down.
        /// </summary>
        /// <param name="args">The command-line arguments.</param>
        /// <exception cref="ArgumentException">The first argument names no exe mode.</exception>
        public void Run(string[] args)
        {
            if (args == null || args.Length == 0)
            {
                return;
            }

            if (!this.exeModeDictionary.TryGetValue(args[0], out TExeMode exeMode)
                || !this.exeModeTypeDictionary.TryGetValue(exeMode, out Type exeModeType))
            {
                throw new ArgumentException("No exe mode is named " + args[0], nameof(args));
            }

            var exeParams = new List<ExeParam<TExeMode, TExeParamName>>();
            for (int i = 1; i < args.Length; i++)
            {
                try
                {
                    exeParams.Add(ExeParam<TExeMode, TExeParamName>.CreateInstance(args[i], this.exeModeDictionary, this.exeParamDictionary, this.exeParamNameValueConditionDictionary));
                }
                catch (ArgumentNullException ex)
                {
                    CrossModelHandler.TraceLog("Ignored argument " + args[i] + " : " + ex.Message);
                }
            }

            // The mode classes are the application's own and need not be public.
            var mode = (IExeMode<TExeMode, TExeParamName>)Activator.CreateInstance(exeModeType, true);
            CrossModelHandler.TraceLog("Run " + exeMode + " with " + string.Join(" ", exeParams));
            mode.Run(exeParams);
        }

        /// <summary>
        /// Restarts the PC at once, after the application finished its close processes.
        /// </summary>
        public void RebootPC()
        {
            CrossModelHandler.TraceLog("Reboot PC");
            var startInfo = new ProcessStartInfo("shutdown.exe", "/r /t 0")
            {
                CreateNoWindow = true,
                UseShellExecute = false,
            };
            using (Process.Start(startInfo))
            {
            }
        }
    }
}
