/*
 * Covers how a command-line argument becomes an ExeParam. Its switch is looked up in the parameter
 * table, its value is taken from after "=" and checked by that parameter's condition, and a failed
 * lookup or check refuses the argument. CommonApp takes the first argument as the mode switch,
 * creates the mode type mapped to it, and passes it the parameters that passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.App.Launch;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// The command line: the first switch picks the exe mode, the rest are checked parameters.
    /// </summary>
    public class LaunchTests
    {
        public enum Mode
        {
            Unknown,
            Run,
        }

        public enum Param
        {
            Unknown,
            Lang,
            Default,
        }

        private static readonly IReadOnlyDictionary<string, Mode> Modes = new Dictionary<string, Mode> { { "/RUN", Mode.Run } };

        private static readonly IReadOnlyDictionary<string, Param> Params = new Dictionary<string, Param> { { "/LANG", Param.Lang }, { "/DEFAULT", Param.Default } };

        /// <summary>
        /// Lang needs an integer value; Default accepts any value and also none, since the run test
        /// passes a bare /DEFAULT.
        /// </summary>
        private static readonly IReadOnlyDictionary<Param, Predicate<string>> Conditions = new Dictionary<Param, Predicate<string>>
        {
            { Param.Lang, v => int.TryParse(v, out var _) },
            { Param.Default, v => true },
        };

        private sealed class RunMode : IExeMode<Mode, Param>
        {
            /// <summary>
            /// Static so the test can read what the mode received after CommonApp created and ran
            /// it.
            /// </summary>
            public static List<ExeParam<Mode, Param>> LastParams;

            public void Run(IEnumerable<ExeParam<Mode, Param>> exeParams)
            {
                LastParams = exeParams.ToList();
            }
        }

        [Fact]
        public void ArgumentGivesNameAndValueAndPrintsAsWritten()
        {
            var param = ExeParam<Mode, Param>.CreateInstance("/LANG=1041", Modes, Params, Conditions);

            Assert.Equal(Param.Lang, param.ParamName);
            Assert.Equal("1041", param.ParamValue);
            // A parameter built from a name and a value prints back in the written form.
            Assert.Equal("/LANG=1041", ExeParam<Mode, Param>.CreateInstance(Param.Lang, "1041", Modes, Params, Conditions).ToString());
        }

        [Theory]
        [InlineData("/LANG=abc")]
        [InlineData("/LANG")]
        [InlineData("/NET=4.8")]
        [InlineData("/RUN")]
        public void ArgumentThatIsNoValidParameterIsRefused(string arg)
        {
            // A non-numeric value, a missing value, an unknown switch and a mode switch used as a
            // parameter are all refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ExeParam<Mode, Param>.CreateInstance(arg, Modes, Params, Conditions));
        }

        [Fact]
        public void RunCreatesTheNamedModeWithTheValidParameters()
        {
            var app = new CommonApp<Mode, Param>(Modes, new Dictionary<Mode, Type> { { Mode.Run, typeof(RunMode) } }, Params, Conditions);

            // /LANG=x fails its check and is dropped without stopping the run; the other
            // parameters keep their order.
            app.Run(new[] { "/RUN", "/LANG=x", "/DEFAULT", "/LANG=1033" });

            Assert.Equal(new[] { "/DEFAULT", "/LANG=1033" }, RunMode.LastParams.Select(p => p.ToString()));
            // Without a mode switch first, the run is refused.
            Assert.Throws<ArgumentException>(() => app.Run(new[] { "/LANG=1033" }));
        }
    }
}
