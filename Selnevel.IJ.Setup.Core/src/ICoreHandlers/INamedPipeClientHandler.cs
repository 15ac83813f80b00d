namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// Interface for NamedPipe Client Handler.
    /// </summary>
    public interface INamedPipeClientHandler : INamedPipeHandler
    {
        /// <summary>
        /// Creates the client.
        /// </summary>
        /// <param name="pipeName">Name of the pipe.</param>
        /// <returns>The result.</returns>
        bool CreateClient(string pipeName);
    }
}
