/*
 * Wraps one folder path, taken from the constructor's unzip folder argument and exposed as the
 * SmartGS folder path, which stays settable afterwards.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;

namespace Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos
{
    public class SmartGSFilePathInfo : ISmartGSFilePathInfo
    {
        public SmartGSFilePathInfo(string unZipFolderPath)
        {
            this.SmartGSFolderPath = unZipFolderPath;
        }

        public string SmartGSFolderPath { get; set; }
    }
}
