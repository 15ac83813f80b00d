namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System.Collections.Generic;
    using System.IO.Pipes;
    using Common.Utility;
    using ICoreHandlers;
    using Properties;

    /// <summary>
    /// NamedPipe Client Handler class
    /// </summary>
    public class NamedPipeClientHandler : NamedPipeHandlerBase, INamedPipeClientHandler
    {
        /// <summary>
        /// Create and setup client of Named Pipe instance 
        /// </summary>
        /// <param name="pipeName">Pipe Name</param>
        /// <returns>true if succeeded, false on fail</returns>
        public bool CreateClient(string pipeName)
        {
            if (this.Stream != null)
            {
                return false;
            }

            this.Stream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);

            // Start connecting asynchronously; the caller waits until the connection ends.
            this.ConnectTask = (this.Stream as NamedPipeClientStream)?.ConnectAsync();
            return true;
        }

        /// <summary>
        /// Send data to a named pipe that has been created.
        /// </summary>
        /// <param name="pipeName">Name of the pipe to send.</param>
        /// <param name="sendDataDictionary">Specified Dictionary</param>
        /// <returns>true if success, false on failure</returns>
        public static bool SendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            using (INamedPipeClientHandler clientHandler = new NamedPipeClientHandler())
            {
                return ConnectAndSendData(pipeName, sendDataDictionary, clientHandler);
            }
        }

        /// <summary>
        /// Exchange response with specifed NamedPipe server code
        /// </summary>
        /// <param name="pipeName">
        /// Name of the pipe to send.
        /// </param>
        /// <param name="requestDictionary">
        /// Specified Request Dictionary object
        /// </param>
        /// <returns>
        /// Response dictionary object that readed from the NamedPipe Stream
        /// </returns>
        public static IReadOnlyDictionary<string, object> SendDataAndGetResponse(string pipeName, IReadOnlyDictionary<string, object> requestDictionary)
        {
            using (INamedPipeClientHandler clientHandler = new NamedPipeClientHandler())
            {
                // Send request and then return response
                if (!ConnectAndSendData(pipeName, requestDictionary, clientHandler))
                {
                    return null;
                }

                return clientHandler.ReadFromStream();
            }
        }

        /// <summary>
        /// Create a client instance, wait for it to connect, and send data.
        /// </summary>
        /// <param name="pipeName">
        /// Name of the pipe to send.
        /// </param>
        /// <param name="sendDataDictionary">Specified Dictionary object</param>
        /// <param name="clientHandler">Specified NamedPipeClientHandler object</param>
        /// <returns>
        /// true if Create NamedPipe Client instance succeeded, false on fail
        /// </returns>
        private static bool ConnectAndSendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary, INamedPipeClientHandler clientHandler)
        {
            if (!clientHandler.CreateClient(pipeName))
            {
                CrossModelHandler.TraceLog("Failed to CreateClient", nameof(ConnectAndSendData));
                return false;
            }

            if (!clientHandler.WaitForConnection(CoreConstants.TimeoutForPipeConnection))
            {
                CrossModelHandler.TraceLog("Connection Timeout", nameof(ConnectAndSendData));
                return false;
            }

            return clientHandler.SendDataToStream(sendDataDictionary);
        }
    }
}
