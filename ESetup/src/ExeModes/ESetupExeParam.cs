/*
 * Wraps the shared launch-parameter type for this app, passing in the app's mode, parameter and
 * value-condition dictionaries on every creation. One factory takes a name and a value, the other
 * a raw command-line argument. Either factory returns null instead of throwing when the shared
 * factory raises ArgumentNullException, so callers must check for null; other exceptions pass
 * through.
 */
using System;
using System.Windows;
using Selnevel.IJ.ESetup.App.Properties;

namespace Selnevel.IJ.ESetup.App.ExeModes
{
    internal class ESetupExeParam : Selnevel.IJ.Common.App.Launch.ExeParam<ExeMode, ExeParamName>
    {
        /// <summary>
        /// Copies an already-parsed shared parameter; the base Run uses it to convert every
        /// incoming parameter.
        /// </summary>
        internal ESetupExeParam(Selnevel.IJ.Common.App.Launch.ExeParam<ExeMode, ExeParamName> exeParam) : base(exeParam)
        {
        }
        internal static ESetupExeParam CreateInstance(ExeParamName paramName, string paramValue)
        {
            Selnevel.IJ.Common.App.Launch.ExeParam<ExeMode, ExeParamName> exeParam;
            try
            {
                exeParam = Selnevel.IJ.Common.App.Launch.ExeParam<ExeMode, ExeParamName>.CreateInstance(paramName, paramValue, AppDictionaries.ExeModeDictionary, AppDictionaries.ExeParamDictionary, AppDictionaries.ExeParamNameValueConditionDictionary);
                return new ESetupExeParam(exeParam);
            }
            catch (ArgumentNullException)
            {
                return null;
            }
        }

        internal static ESetupExeParam CreateInstance(string arg)
        {
            Selnevel.IJ.Common.App.Launch.ExeParam<ExeMode, ExeParamName> exeParam;
            try
            {
                exeParam = Selnevel.IJ.Common.App.Launch.ExeParam<ExeMode, ExeParamName>.CreateInstance(arg, AppDictionaries.ExeModeDictionary, AppDictionaries.ExeParamDictionary, AppDictionaries.ExeParamNameValueConditionDictionary);
                return new ESetupExeParam(exeParam);
            }
            catch (ArgumentNullException)
            {
                return null;
            }
        }
    }
}
