namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for NamedPipe Server Handler.
    /// </summary>
    public interface INamedPipeServerHandler : INamedPipeHandler
    {
        /// <summary>
        /// Creates the server.
        /// </summary>
        /// <param name="pipeName">Name of the pipe.</param>
        /// <returns>The result.</returns>
        bool CreateServer(string pipeName);

        /// <summary>
        /// Whether read dictionary data is end of communication request
        /// </summary>
        /// <param name="request">Target read dictionary data</param>
        /// <returns>The result.</returns>
        bool IsCommEndRequest(IReadOnlyDictionary<string, object> request);
    }
}
