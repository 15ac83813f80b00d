/*
 * Creates the local download folders, and builds the server addresses and local file paths for the
 * XML and app files. Each Create*Folder method stores its base path in a static field, and the
 * Get*FilePath methods build on that field. So a Create call must come first, or Path.Combine
 * receives a null base. Every path getter also creates its device or common subfolder as a side
 * effect. DeleteDLFile clears read-only flags and then removes every download folder.
 * IsRequiredApp picks a required-app list by market.
 */
using System;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreHandlers;
using System.Globalization;
using System.IO;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    public class ESetupDLSrcDstMakeHandler : IExtendedDLSrcDstMakeHandler
    {
        /// <summary>
        /// These are shared by all instances and stay null until the matching Create*Folder call
        /// succeeds.
        /// </summary>
        private static string latestXMLFolderPath = null;
        private static string sendDetailsFolderPath = null;
        private static string appXMLFolderPath = null;
        private static string appModuleFolderPath = null;

        public bool CreateLatestFolder()
        {
            // Null here means DLProcessTypeFolderDictionary has no folder name for this type.
            latestXMLFolderPath = CreateBaseFolder(DLProcessType.LATEST);
            if (latestXMLFolderPath == null)
            {
                return false;
            }

            return true;
        }

        public bool CreateSendDetailsFolder()
        {
            sendDetailsFolderPath = CreateBaseFolder(DLProcessType.SENDDETAILS);
            if (sendDetailsFolderPath == null)
            {
                return false;
            }

            return true;
        }

        public bool CreateAppXMLDLFolder()
        {
            appXMLFolderPath = CreateBaseFolder(DLProcessType.APPXML);
            if (appXMLFolderPath == null)
            {
                return false;
            }

            return true;
        }

        public bool CreateAppModuleDLFolder()
        {
            appModuleFolderPath = CreateBaseFolder(DLProcessType.APPMODULE);
            if (appModuleFolderPath == null)
            {
                return false;
            }

            return true;
        }

        public bool CreateSmartGSDLFolder()
        {
            // no using.
            return false;
        }

        public string CreateUnZipFolder(string targetFilePath)
        {
            if (string.IsNullOrEmpty(targetFilePath))
            {
                return null;
            }
            string baseName = Path.GetFileNameWithoutExtension(targetFilePath);
            // "C:\dl\app.zip" yields the folder "C:\dl\app". Directory.CreateDirectory also
            // returns a folder that already exists.
            string targetDirectoryPath = Path.Combine(Path.GetDirectoryName(targetFilePath), baseName);
            // A file with that exact name blocks the folder, so null is returned.
            if (File.Exists(targetDirectoryPath))
            {
                return null;
            }

            return Directory.CreateDirectory(targetDirectoryPath).FullName;
        }

        public string GetLatestXMLUrl()
        {
            return AppModelConstants.COMMON_LATEST_XML_URL;
        }

        public string GetLatestXMLUrl(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // MODEL_LATEST_XML_URL takes the formatted ID as {0}. For example, "AB-100 X/Y"
            // becomes "ab_100%20x_y".
            return string.Format(CultureInfo.InvariantCulture, AppModelConstants.MODEL_LATEST_XML_URL, FormatDeviceID(deviceID));
        }

        public string GetSendDetailsXMLUrl()
        {
            // No send-details address is given when ESP may not be installed. Development builds
            // use the maintenance address.
            if (!ESetupXMLCheckHandler.CanInstallEsp())
            {
                return null;
            }
            if (AppModelConstants.IsDevelopmentVersion)
            {
                return AppModelConstants.SEND_DETAILS_MAINTENANCE_XML_URL;
            }

            return AppModelConstants.SEND_DETAILS_XML_URL;
        }

        public string GetSmartGSContentsUrl(string deviceID, string pdr)
        {
            // no using.
            return null;
        }

        public string GetLatestFilePath()
        {
            // The common XML lives under the COMMON_LATEST_ID subfolder, so it is kept apart from
            // per-device copies.
            return CreateChildFolder(latestXMLFolderPath, AppModelConstants.COMMON_LATEST_ID) + "\\" + AppModelConstants.LATEST_XML_NAME;
        }

        public string GetLatestFilePath(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // The folder name here is the raw device ID with only "/" replaced. "AB/100 X" becomes
            // "AB_100 X", unlike the lowercased URL form.
            return CreateChildFolder(latestXMLFolderPath, deviceID) + "\\" + AppModelConstants.LATEST_XML_NAME;
        }

        public string GetSendDetailsFilePath()
        {
            // This one uses no subfolder and no Path.Combine, and it needs CreateSendDetailsFolder
            // to have run first.
            return sendDetailsFolderPath + "\\" + AppModelConstants.SEND_DETAILS_XML_NAME;
        }

        public string GetAppXMLFilePath(string appID)
        {
            if (string.IsNullOrEmpty(appID))
            {
                return null;
            }

            return CreateChildFolder(appXMLFolderPath, AppModelConstants.COMMON_LATEST_ID) + "\\" + appID + AppModelConstants.XML_EXTENSION;
        }

        public string GetAppXMLFilePath(string deviceID, string appID)
        {
            if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            return CreateChildFolder(appXMLFolderPath, deviceID) + "\\" + appID + AppModelConstants.XML_EXTENSION;
        }

        public string GetAppModuleFilePath(string appID)
        {
            if (string.IsNullOrEmpty(appID))
            {
                return null;
            }

            return CreateChildFolder(appModuleFolderPath, AppModelConstants.COMMON_LATEST_ID) + "\\" + appID + AppModelConstants.EXE_EXTENSION;
        }

        public string GetAppModuleFilePath(string deviceID, string appID)
        {
            if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            return CreateChildFolder(appModuleFolderPath, deviceID) + "\\" + appID + AppModelConstants.EXE_EXTENSION;
        }

        public string GetSmartGSFilePath()
        {
            // no using.
            return null;
        }

        /// <summary>
        /// Failures while deleting are logged, not thrown.
        /// </summary>
        public static void DeleteDLFile()
        {
            DeleteRoamingFolder();
        }

        public bool IsRequiredApp(string appID)
        {
            // Only a DriverMarket of exactly "jp" selects the Japanese list; any other value
            // selects the overseas list.
            foreach (string appDictionary in AppModelSettings.DriverMarket == "jp" ? AppModelDictionaries.RequiredJPAppList : AppModelDictionaries.RequiredOverseadAppList)
            {
                if (appID == appDictionary)
                {
                    return true;
                }
            }

            return false;
        }

        internal string CreateBaseFolder(DLProcessType dLProcessType)
        {
            string createdFolderPath = null;
            string dlTypeName = null;
            // Each folder is DOWNLOAD_FOLDER combined with the type's dictionary name.
            // CreateDirectory does nothing if the folder already exists.
            if (AppModelDictionaries.DLProcessTypeFolderDictionary.TryGetValue(dLProcessType, out dlTypeName))
            {
                createdFolderPath = Path.Combine(AppModelConstants.DOWNLOAD_FOLDER, dlTypeName);

                Directory.CreateDirectory(createdFolderPath);
            }

            return createdFolderPath;
        }

        internal string CreateChildFolder(string baseFolderPath, string folderName)
        {
            // URlɂX܂܂邽߁A镔rgpB
            string createdFolderPath = Path.Combine(baseFolderPath, folderName.Replace("/", "_"));
            // "/" in the folder name is replaced with "_" first, so a device ID cannot add an
            // extra folder level.
            Directory.CreateDirectory(createdFolderPath);
            return createdFolderPath;
        }

        private static void DeleteRoamingFolder()
        {
            foreach (DLProcessType process in Enum.GetValues(typeof(DLProcessType)))
            {
                string dlTypeName = null;
                if (AppModelDictionaries.DLProcessTypeFolderDictionary.TryGetValue(process, out dlTypeName))
                {
                    string dlFolderPath = Path.Combine(AppModelConstants.DOWNLOAD_FOLDER, dlTypeName);
                    if (Directory.Exists(dlFolderPath))
                    {
                        DeleteDirctoryWithSubDirectory(dlFolderPath);
                    }
                }
            }
        }

        private static void DeleteDirctoryWithSubDirectory(string path)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);

            // DirectoryInfo.Delete(true) fails on read-only entries, so the flags are cleared
            // through the whole tree first.
            RemoveReadonlyAttribute(directoryInfo);
            try
            {
                directoryInfo.Delete(true);
            }
            catch (Exception)
            {
                CrossModelHandler.TraceLog("Download Directory Delete Failed");
            }

            return;
        }

        private static void RemoveReadonlyAttribute(DirectoryInfo directoryInfo)
        {
            if ((directoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Setting Normal drops every other attribute as well, not only ReadOnly.
                directoryInfo.Attributes = FileAttributes.Normal;
            }

            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes = FileAttributes.Normal;
                }
            }

            foreach (DirectoryInfo subDirectoryInfo in directoryInfo.GetDirectories())
            {
                RemoveReadonlyAttribute(subDirectoryInfo);
            }
        }

        private string FormatDeviceID(string deviceID)
        {
            // The order matters little here. Spaces become "%20" before lowercasing, and
            // lowercasing leaves "%20" unchanged.
            return deviceID.Replace("-", "_").Replace(" ", "%20").Replace("/", "_").ToLowerInvariant();
        }
    }
}
