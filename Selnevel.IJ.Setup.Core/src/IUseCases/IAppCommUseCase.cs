namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Use case that serves API requests from a calling app.
    /// </summary>
    public interface IAppCommUseCase
    {
        /// <summary>
        /// This method executes the API specified by the argument, and sends back the result to the Calling App side.
        /// </summary>
        /// <param name="typeName">Type name.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="paramStr">Arguments required for API calls.</param>
        /// <param name="genericTypeStr">The generic type of the argument if the method holds the generic type.</param>
        void ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr);

        /// <summary>
        /// Wait for the request from the Calling App.(Asynchronicity)
        /// and executes the API specified by the argument when there is a request.
        /// </summary>
        /// <param name="timeoutForConnection">Waiting time for connection.(Milliseconds)</param>
        /// <returns>Determination result of API execution.(Return false if the wait time exceeds)</returns>
        bool WaitRequestAndExecuteAPI(int timeoutForConnection);
    }
}
