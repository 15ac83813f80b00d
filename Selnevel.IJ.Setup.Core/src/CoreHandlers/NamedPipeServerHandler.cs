namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System;
    using System.Collections.Generic;
    using System.IO.Pipes;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using Common.Utility;
    using ICoreHandlers;
    using Properties;

    /// <summary>
    /// NamedPipe Server Handler class
    /// </summary>
    public class NamedPipeServerHandler : NamedPipeHandlerBase, INamedPipeServerHandler
    {
        /// <summary>
        /// Create and setup server of Named Pipe instance 
        /// </summary>
        /// <param name="pipeName">PipeNmae</param>
        /// <returns>true if success, false on fail</returns>
        public bool CreateServer(string pipeName)
        {
            if (this.Stream != null)
            {
                return false;
            }

            try
            {
                PipeSecurity pipeSecurity = new PipeSecurity();

                // Allow full control access from the current user only.
                PipeAccessRule pipeAccessRule = new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.FullControl, AccessControlType.Allow);
                pipeSecurity.AddAccessRule(pipeAccessRule);
                this.Stream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, CoreConstants.PipeMaxBufferSize, CoreConstants.PipeMaxBufferSize, pipeSecurity);

                // Create connection NamedPipe but do NOT wait ends
                // Is instance ends connection or not, or failed to connect, confirm through the caller
                this.ConnectTask = (this.Stream as NamedPipeServerStream)?.WaitForConnectionAsync();
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(ex.Message, nameof(this.CreateServer));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if the request ends process
        /// </summary>
        /// <param name="request">
        /// Request dictionary object generated from strings readed from the NamedPipe Stream
        /// </param>
        /// <returns>
        /// true if the request ends process, false NOT ends
        /// </returns>
        public bool IsCommEndRequest(IReadOnlyDictionary<string, object> request)
        {
            if (request == null)
            {
                return false;
            }

            return request.ContainsKey(CoreConstants.ProcessCommEnd);
        }
    }
}
