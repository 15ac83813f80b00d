using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.App.Launch
{
    /// <summary>
    /// One command-line parameter, "/NAME=value" or "/NAME", checked against the application's
    /// dictionaries: the switch must name a parameter and the value must pass that parameter's
    /// check.
    /// </summary>
    /// <typeparam name="TExeMode">The application's exe modes.</typeparam>
    /// <typeparam name="TExeParamName">The application's parameter names.</typeparam>
    public class ExeParam<TExeMode, TExeParamName>
        where TExeMode : struct
        where TExeParamName : struct
    {
        /// <summary>
        /// Separates a switch from its value in one argument.
        /// </summary>
        private const char ValueSeparator = '=';

        /// <summary>
        /// The switch as written on the command line, e.g. "/LANGID".
        /// </summary>
        private readonly string switchName;

        private ExeParam(string switchName, TExeParamName paramName, string paramValue)
        {
            this.switchName = switchName;
            this.ParamName = paramName;
            this.ParamValue = paramValue;
        }

        /// <summary>
        /// Copies a parameter, for the application's own parameter class.
        /// </summary>
        /// <param name="exeParam">The parameter to copy.</param>
        protected ExeParam(ExeParam<TExeMode, TExeParamName> exeParam)
            : this(exeParam?.switchName, exeParam == null ? default(TExeParamName) : exeParam.ParamName, exeParam?.ParamValue)
        {
        }

        /// <summary>
        /// The parameter's name.
        /// </summary>
        public TExeParamName ParamName { get; }

        /// <summary>
        /// The parameter's value, or null when the switch has none.
        /// </summary>
        public string ParamValue { get; }

        /// <summary>
        /// Creates a parameter from one command-line argument, "/NAME=value" or "/NAME".
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <param name="exeModeDictionary">Mode switch to exe mode; a mode switch is no parameter.</param>
        /// <param name="exeParamDictionary">Parameter switch to parameter name.</param>
        /// <param name="exeParamNameValueConditionDictionary">Parameter name to the check of its value.</param>
        /// <returns>The parameter.</returns>
        /// <exception cref="ArgumentNullException">The argument is no parameter or its value fails the check.</exception>
        public static ExeParam<TExeMode, TExeParamName> CreateInstance(
            string arg,
            IReadOnlyDictionary<string, TExeMode> exeModeDictionary,
            IReadOnlyDictionary<string, TExeParamName> exeParamDictionary,
            IReadOnlyDictionary<TExeParamName, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            if (string.IsNullOrEmpty(arg))
            {
                throw new ArgumentNullException(nameof(arg));
            }

            int separatorIndex = arg.IndexOf(ValueSeparator);
            string switchName = separatorIndex < 0 ? arg : arg.Substring(0, separatorIndex);
            string paramValue = separatorIndex < 0 ? null : arg.Substring(separatorIndex + 1);

            if (exeModeDictionary != null && exeModeDictionary.ContainsKey(switchName))
            {
                throw new ArgumentNullException(nameof(arg), "A mode switch is no parameter: " + switchName);
            }

            if (exeParamDictionary == null || !exeParamDictionary.TryGetValue(switchName, out TExeParamName paramName))
            {
                throw new ArgumentNullException(nameof(arg), "Unknown parameter: " + switchName);
            }

            return Create(switchName, paramName, paramValue, exeParamNameValueConditionDictionary);
        }

        /// <summary>
        /// Creates a parameter from its name and value.
        /// </summary>
        /// <param name="paramName">The parameter's name.</param>
        /// <param name="paramValue">The parameter's value.</param>
        /// <param name="exeModeDictionary">Mode switch to exe mode, as for the argument form.</param>
        /// <param name="exeParamDictionary">Parameter switch to parameter name; gives the switch the parameter prints as.</param>
        /// <param name="exeParamNameValueConditionDictionary">Parameter name to the check of its value.</param>
        /// <returns>The parameter.</returns>
        /// <exception cref="ArgumentNullException">No switch names the parameter or its value fails the check.</exception>
        public static ExeParam<TExeMode, TExeParamName> CreateInstance(
            TExeParamName paramName,
            string paramValue,
            IReadOnlyDictionary<string, TExeMode> exeModeDictionary,
            IReadOnlyDictionary<string, TExeParamName> exeParamDictionary,
            IReadOnlyDictionary<TExeParamName, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            string switchName = exeParamDictionary?.FirstOrDefault(p => EqualityComparer<TExeParamName>.Default.Equals(p.Value, paramName)).Key;
            if (switchName == null)
            {
                throw new ArgumentNullException(nameof(paramName), "No switch names the parameter " + paramName);
            }

            return Create(switchName, paramName, paramValue, exeParamNameValueConditionDictionary);
        }

        /// <summary>
        /// Gives the parameter as it is written on the command line, e.g. "/LANGID=1041".
        /// </summary>
        /// <returns>The parameter as an argument.</returns>
        public override string ToString()
        {
            return this.ParamValue == null ? this.switchName : this.switchName + ValueSeparator + this.ParamValue;
        }

        private static ExeParam<TExeMode, TExeParamName> Create(
            string switchName,
            TExeParamName paramName,
            string paramValue,
            IReadOnlyDictionary<TExeParamName, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            // A parameter without a check is refused: nothing says which values it takes.
            if (exeParamNameValueConditionDictionary == null
                || !exeParamNameValueConditionDictionary.TryGetValue(paramName, out Predicate<string> condition)
                || condition == null
                || !condition(paramValue))
            {
                throw new ArgumentNullException(nameof(paramValue), "Invalid value of " + switchName + ": " + paramValue);
            }

            return new ExeParam<TExeMode, TExeParamName>(switchName, paramName, paramValue);
        }
    }
}
