using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Process Communication Service class.
    /// </summary>
    /// <remarks>
    /// This class is service class, so it has the Dll wrapper interface instance.
    /// Because, be different from the Handler class, Dll wrapper instance need be instantiate from DI container.
    /// In addition, this class has the event of notifying that property from lower class has been updated.
    /// </remarks>
    public class ProcessCommService : ServiceBase, IProcessCommService
    {
        #region Fields

        private INamedPipeServerHandler serverHandler;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the <see cref="ProcessCommService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">List of CLI/C wrapper instance.</param>
        public ProcessCommService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Only the handler is made here; CreateServer must run before waiting, reading or
            // sending.
            this.serverHandler = LoggerFactory.CreateAutoLogger(new NamedPipeServerHandler());
        }

        #endregion Constructor

        #region IProcessCommService Method

        /// <summary>
        /// Create server method.
        /// </summary>
        /// <returns>Create Server handler.</returns>
        public bool CreateServer()
        {
            // Always uses the fixed CoreConstants.PipeServerName. Returns false if there is no
            // handler.
            return this.serverHandler?.CreateServer(CoreConstants.PipeServerName) ?? false;
        }

        /// <summary>
        /// Close server and create server method.
        /// </summary>
        /// <returns>Create Server handler.</returns>
        public bool CloseAndCreateServer()
        {
            // The old handler is disposed before a fresh one is created for the same pipe name.
            this.serverHandler?.Dispose();

            this.serverHandler = LoggerFactory.CreateAutoLogger(new NamedPipeServerHandler());

            return this.CreateServer();
        }

        /// <summary>
        /// Connect and send data method.
        /// </summary>
        /// <param name="pipeName">Pipe name.</param>
        /// <param name="sendDataDictionary">Dictionary of data to send.</param>
        /// <returns>Connecting and Send data result.</returns>
        public bool ConnectAndSendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            // This goes through the static client and does not use this service's server handler,
            // so it works without CreateServer.
            return NamedPipeClientHandler.SendData(pipeName, sendDataDictionary);
        }

        /// <summary>
        /// Wait for connection async.
        /// </summary>
        /// <param name="timeoutForConnection">Connection check intervals.</param>
        /// <returns>Connection with client result.</returns>
        public Task<bool> WaitConnectionAsync(int timeoutForConnection)
        {
            // The blocking wait runs on a thread-pool thread. A missing handler gives false.
            return Task<bool>.Run(() => this.serverHandler?.WaitForConnection(timeoutForConnection) ?? false);
        }

        /// <summary>
        /// Receive data.
        /// </summary>
        /// <returns>Receive data dictionary.</returns>
        public IReadOnlyDictionary<string, object> ReceiveData()
        {
            // A null result passes through the cast unchanged. Any type other than
            // Dictionary<string, object> throws InvalidCastException.
            return (Dictionary<string, object>)this.serverHandler?.ReadFromStream();
        }

        /// <summary>
        /// Send data.
        /// </summary>
        /// <param name="sendDataDictionary">Send data.</param>
        /// <returns>Send data result.</returns>
        public bool SendData(IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            return this.serverHandler?.SendDataToStream(sendDataDictionary) ?? false;
        }

        /// <summary>
        /// Is receive data is communication end.
        /// </summary>
        /// <param name="request">Reveiver data.</param>
        /// <returns>Whether it is communication end command.</returns>
        public bool IsCommEndRequest(IReadOnlyDictionary<string, object> request)
        {
            return this.serverHandler?.IsCommEndRequest(request) ?? false;
        }

        /// <summary>
        /// Terminate service.
        /// </summary>
        public override void Terminate()
        {
            // The pipe handler is disposed before base.Terminate runs.
            this.serverHandler?.Dispose();

            base.Terminate();
        }
        #endregion
    }
}
