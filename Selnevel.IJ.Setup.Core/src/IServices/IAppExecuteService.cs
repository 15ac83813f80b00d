namespace Selnevel.IJ.Setup.Core.IServices
{
    using System.Linq;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// This class provides the interface of AppExecuteService.
    /// </summary>
    public interface IAppExecuteService
    {
        /// <summary>
        /// End with silent mode and run EIR.
        /// </summary>
        /// <param name="appInfo">Keep the EIR execution path information.</param>
        /// <returns>The execution result.</returns>
        bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo);

        /// <summary>
        /// End with Browser mode and run EIR.
        /// </summary>
        /// <param name="appInfo">Keep the EIR execution path information.</param>
        /// <returns>The execution result.</returns>
        bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo);

        /// <summary>
        /// This method is the interface that communicates with ExePack and executes Auto Web Install.
        /// </summary>
        /// <param name="appInfo">Keep the AWI execution path information.</param>
        /// <returns>The execution result.</returns>
        bool ExecuteAWI(IAppExecuteInfo appInfo);

        /// <summary>
        /// This method gets the registry value from registry stored by other app.
        /// </summary>
        /// <param name="readRegistryEntry">Target registry key.</param>
        /// <param name="entry">Target registry subkey.</param>
        /// <param name="value">Obtained registry value.</param>
        /// <returns>Whether the registry value could be get or not.</returns>
        bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value);

        /// <summary>
        /// This method gets the registry value from registry stored by other app.
        /// </summary>
        /// <param name="readRegistryEntry">Target registry key.</param>
        /// <param name="entry">Target registry subkey.</param>
        /// <param name="value">Obtained registry value.</param>
        /// <returns>Whether the registry value could be get or not.</returns>
        bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value);

        /// <summary>
        /// This method creates instance of IAppExecuteInfo.
        /// </summary>
        /// <returns>Instance of IAppExecuteInfo.</returns>
        IAppExecuteInfo CreateAppExecuteInfo();

        /// <summary>
        /// This method creates instance of IEIRExecuteInfo.
        /// </summary>
        /// <returns>Instance of IEIRExecuteInfo.</returns>
        IEIRExecuteInfo CreateEIRAppExecuteInfo();

        /// <summary>
        /// Creates the execution info object used to start NSPH, in the same way the other Create
        /// methods build their info objects.
        /// </summary>
        INSPHExecuteInfo CreateNSPHExecuteInfo();

        /// <summary>
        /// Starts the setup helper process; returns whether it was launched.
        /// </summary>
        bool LaunchSetupHelper();

        /// <summary>
        /// Closes the helper process that LaunchSetupHelper started.
        /// </summary>
        void CloseSetupHelper();
    }
}
