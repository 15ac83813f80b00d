/*
 * Pairs an application ID with the full path of its downloaded file and an optional version
 * string, all settable after construction.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;

namespace Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos
{
    public class AppDLFilePathInfo : IAppDLFilePathInfo
    {
        /// <summary>
        /// With no version given, AppVer becomes an empty string rather than null.
        /// </summary>
        public AppDLFilePathInfo(string appID, string appFileFullPath)
        {
            this.AppID = appID;
            this.AppFileFullPath = appFileFullPath;
            this.AppVer = string.Empty;
        }

        /// <summary>
        /// The version is stored exactly as passed, so null stays null.
        /// </summary>
        public AppDLFilePathInfo(string appID, string appFileFullPath, string appVer)
        {
            this.AppID = appID;
            this.AppFileFullPath = appFileFullPath;
            this.AppVer = appVer;
        }

        public string AppID { get; set; }

        public string AppVer { get; set; }

        public string AppFileFullPath { get; set; }
    }
}
