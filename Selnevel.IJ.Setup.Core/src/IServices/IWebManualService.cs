namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// This class provides the interface of WebManualService.
    /// </summary>
    public interface IWebManualService
    {
        /// <summary>
        /// This method opens web manual via default browser.
        /// </summary>
        /// <param name="url">Web Manual URL.</param>
        void OpenWebManualViaBrowser(string url);
    }
}
