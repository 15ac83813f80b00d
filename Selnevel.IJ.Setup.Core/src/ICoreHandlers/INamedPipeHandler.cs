namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for common NamedPipe.
    /// </summary>
    public interface INamedPipeHandler : IDisposable
    {
        /// <summary>
        /// Waits for connection.
        /// </summary>
        /// <param name="timeoutForConnection">The timeout for connection.</param>
        /// <returns>The result.</returns>
        bool WaitForConnection(int timeoutForConnection);

        /// <summary>
        /// Reads from stream.
        /// </summary>
        /// <returns>The read data.</returns>
        Dictionary<string, object> ReadFromStream();

        /// <summary>
        /// Sends the data to stream.
        /// </summary>
        /// <param name="sendDataDictionary">The send data dictionary.</param>
        /// <returns>The result.</returns>
        bool SendDataToStream(IReadOnlyDictionary<string, object> sendDataDictionary);
    }
}
