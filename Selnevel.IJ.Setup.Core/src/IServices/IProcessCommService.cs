/*
 * Declares a pipe-based exchange of string-keyed dictionaries between processes: create a server,
 * wait for a client, send and receive data, and detect an end request.
 */
namespace Selnevel.IJ.Setup.Core.IServices
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// This class provides the interface of ProcessCommService
    /// </summary>
    public interface IProcessCommService
    {
        bool CreateServer();

        /// <summary>
        /// The bool result reports whether a client connected within timeoutForConnection.
        /// </summary>
        Task<bool> WaitConnectionAsync(int timeoutForConnection);

        bool ConnectAndSendData(
            string pipeName,
            IReadOnlyDictionary<string, object> sendDataDictionary);

        bool SendData(
            IReadOnlyDictionary<string, object> sendDataDictionary);
        IReadOnlyDictionary<string, object> ReceiveData();

        bool IsCommEndRequest(IReadOnlyDictionary<string, object> request);

        bool CloseAndCreateServer();
    }
}
