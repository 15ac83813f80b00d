namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// Interface for SetupHelperCommunication handler.
    /// </summary>
    public interface ISetupHelperCommHandler : IApiHandler
    {
        /// <summary>
        /// Gets the setup helper path.
        /// </summary>
        /// <value>
        /// The setup helper path.
        /// </value>
        string SetupHelperPath { get; }

        /// <summary>
        /// Closes setup helper.
        /// </summary>
        /// <returns>The closing result.</returns>
        bool Close();

        /// <summary>
        /// Determines whether the API is generated on Setup or SetupHelper.
        /// </summary>
        /// <param name="apiName">The API name.</param>
        /// <returns>True if the API is generated on SetupHelper; otherwise false.</returns>
        bool IsTargetAPI(string apiName);

        /// <summary>
        /// Invokes an instance of Setup Helper by RunAs Method.
        /// </summary>
        /// <returns>The result.</returns>
        bool RunAs();
    }
}
