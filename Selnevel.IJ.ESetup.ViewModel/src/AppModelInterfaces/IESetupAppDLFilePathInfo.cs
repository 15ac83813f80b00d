namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>A Data storage interface specified between the webservice setting and the Download library.</summary>
    public interface IESetupAppDLFilePathInfo
    {
        /// <summary>an ID that identifies how to acquire the downloaded file from the webservice.</summary>
        string AppID { get; set; }

        /// <summary>downloaded file save path.</summary>
        string AppFileFullPath { get; set; }
    }
}
