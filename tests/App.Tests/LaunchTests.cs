using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.App.Launch;
using Selnevel.IJ.ESetup.App;
using Selnevel.IJ.ESetup.App.ExeModes;
using Selnevel.IJ.ESetup.App.Properties;
using Xunit;

// The user settings and the launched mode are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// The exe's command line (J1-J5) as far as it runs without WPF: the switch and validator
    /// tables live in AppDictionaries, whose static initializer builds WPF message-box rows, so
    /// the tests give CommonApp the exe's own switch names and parameter names in tables of
    /// their own.
    /// </summary>
    public class LaunchTests
    {
        private static readonly IReadOnlyDictionary<string, ExeMode> Modes = new Dictionary<string, ExeMode>
        {
            { AppConstants.EXEMODE_NORMAL, ExeMode.Normal },
        };

        private static List<ESetupExeParam> launched;

        [Fact]
        public void TheExesSwitchesGiveTheNormalModeTheirParameters()
        {
            var switches = new Dictionary<string, ExeParamName>
            {
                { AppConstants.EXEPARAM_LOGINUSERACCOUNT, ExeParamName.LoginUserAccount },
                { AppConstants.EXEPARAM_USERNAME, ExeParamName.UserName },
                { AppConstants.EXEPARAM_INTEGRATIONFOLDERNAME, ExeParamName.INTEGRATIONFOLDERNAME },
                { AppConstants.EXEPARAM_TSHARK_ARGS, ExeParamName.TsharkArgs },
            };
            var app = new CommonApp<ExeMode, ExeParamName>(
                Modes,
                new Dictionary<ExeMode, Type> { { ExeMode.Normal, typeof(RecordingMode) } },
                switches,
                switches.Values.ToDictionary(n => n, n => (Predicate<string>)(v => !string.IsNullOrEmpty(v))));

            app.Run(new[] { "/L", "/USERNAME=user1", "/USER=ADMIN", "/INTEGRATIONFOLDERNAME=F1", "/TSHARKARGS=-f port=80" });

            Assert.Equal(
                new[] { "UserName user1", "LoginUserAccount ADMIN", "INTEGRATIONFOLDERNAME F1", "TsharkArgs -f port=80" },
                launched.Select(p => p.ParamName + " " + p.ParamValue));
        }

        [Fact]
        public void TheSettingModesDefaultResetsTheStoredSettings()
        {
            Settings.Default.TsharkPath = "/opt/tshark";
            Settings.Default.LogLevel = 3;
            Settings.Default.Save();
            var names = new Dictionary<string, ExeParamName> { { AppConstants.EXEPARAM_DEFAULT, ExeParamName.Default } };
            var reset = ExeParam<ExeMode, ExeParamName>.CreateInstance(AppConstants.EXEPARAM_DEFAULT, Modes, names, new Dictionary<ExeParamName, Predicate<string>> { { ExeParamName.Default, v => true } });

            AppSettingHandler.SetConfigurations(new[] { new ESetupExeParam(reset) });
            Settings.Default.Reload();

            Assert.Equal(@"C:\Program Files\Wireshark\tshark.exe", Settings.Default.TsharkPath);
            Assert.Equal(1, Settings.Default.LogLevel);
        }

        /// <summary>Stands for NormalMode: keeps the parameters as ESetupExeModeBase converts them.</summary>
        private sealed class RecordingMode : IExeMode<ExeMode, ExeParamName>
        {
            public void Run(IEnumerable<ExeParam<ExeMode, ExeParamName>> exeParams)
            {
                launched = exeParams.ToList().ConvertAll(e => new ESetupExeParam(e));
            }
        }
    }
}
