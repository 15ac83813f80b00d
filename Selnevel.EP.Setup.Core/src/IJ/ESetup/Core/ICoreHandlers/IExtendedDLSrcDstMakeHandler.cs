using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.ESetup.Core.ICoreHandlers
{
    /// <summary>
    /// Download source/destination handler of the wizard: the core handler plus the choice of
    /// which downloaded applications the market needs.
    /// </summary>
    public interface IExtendedDLSrcDstMakeHandler : IDLSrcDstMakeHandler
    {
        /// <summary>
        /// Whether the application is on the required list of the current market.
        /// </summary>
        /// <param name="appID">The application ID.</param>
        /// <returns>True when the application is required.</returns>
        bool IsRequiredApp(string appID);
    }
}
