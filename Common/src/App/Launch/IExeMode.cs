using System.Collections.Generic;

namespace Selnevel.IJ.Common.App.Launch
{
    /// <summary>
    /// A way the application runs, picked by the first command-line switch.
    /// </summary>
    /// <typeparam name="TExeMode">The application's exe modes.</typeparam>
    /// <typeparam name="TExeParamName">The application's parameter names.</typeparam>
    public interface IExeMode<TExeMode, TExeParamName>
        where TExeMode : struct
        where TExeParamName : struct
    {
        /// <summary>
        /// Runs the mode.
        /// </summary>
        /// <param name="exeParams">The parameters given after the mode switch.</param>
        void Run(IEnumerable<ExeParam<TExeMode, TExeParamName>> exeParams);
    }
}
