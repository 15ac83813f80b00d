namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    using System;

    /// <summary>
    /// The interface of GetApplicationUniqueInfoHandler
    /// </summary>
    public interface IGetApplicationUniqueInfoHandler
    {
        /// <summary>
        /// Get Application User Agent.
        /// </summary>
        /// <returns>User Agent.</returns>
        string GetApplicationUserAgent();

        /// <summary>
        /// Gets the name of the application proxy.
        /// </summary>
        /// <returns>The application proxy name.</returns>
        string GetApplicationProxyName();

        /// <summary>
        /// Gets the proxy dialog messages.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="description">The description.</param>
        void GetProxyDialogMessages(out string title, out string description);

        /// <summary>
        /// Get current Application's window handle.
        /// </summary>
        /// <returns>The handle.</returns>
        IntPtr GetWindowHandle();
    }
}
