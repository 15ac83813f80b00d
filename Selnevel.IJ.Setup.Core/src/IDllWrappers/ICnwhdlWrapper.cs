/*
 * Declares the calls into CNWHDL.DLL around an IntPtr instance. CreateInstance returns the
 * instance, and SetCredential, SetSecureProtocol, StartDownload and CancelDownload take it. Each
 * of those four returns a CnwhdlError, and DestroyInstance takes the same instance and returns
 * nothing.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    using IntPtr = System.IntPtr;

    /// <summary>
    /// CNWHDL.DLL data
    /// </summary>
    public interface ICnwhdlWrapper
    {
        IntPtr CreateInstance();

        void DestroyInstance(IntPtr instance);

        CnwhdlError SetCredential(
            IntPtr instance,
            string username,
            string password);

        CnwhdlError SetSecureProtocol(
            IntPtr instance,
            ulong secureProtocolSetting);

        /// <summary>
        /// eh is a NotifyCollectionChangedEventHandler, the same delegate type that the search
        /// methods of ICnwidsdWrapper take.
        /// </summary>
        CnwhdlError StartDownload(
            IntPtr instance,
            string userAgent,
            string url,
            string outputPath,
            System.Collections.Specialized.NotifyCollectionChangedEventHandler eh);

        CnwhdlError CancelDownload(IntPtr instance);
    }
}
