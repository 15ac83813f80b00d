/*
 * Works out download URLs and local destination paths for each download step, and deletes the
 * downloaded folders afterwards. Each Create*Folder call looks up a folder name for its download
 * type and creates that folder under the download folder. It stores the result in a static field,
 * so the value is shared by every instance. The Get*FilePath methods then build paths under those
 * stored folders, in a common or per-device subfolder that is created on the spot, so the matching
 * Create*Folder call has to come first. DeleteDLFile removes every base folder listed in the table
 * after clearing read-only attributes. The SmartGS members always report that nothing is
 * available.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using System;
using System.Globalization;
using System.IO;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// ESP用ダウンロードURL・ファイルパス作成のハンドラクラス
    /// </summary>
    public class ESetupDLSrcDstMakeHandler : IDLSrcDstMakeHandler
    {
        /// <summary>
        /// These four static base-folder paths are set only by the matching Create*Folder method.
        /// They stay null until that method has run, or when the download type has no entry in the
        /// folder table.
        /// </summary>
        private static string latestXMLFolderPath;
        private static string sendDetailsFolderPath;
        private static string appXMLFolderPath;
        private static string appModuleFolderPath;

        /// <summary>
        /// latest用のフォルダを作成する
        /// </summary>
        /// <returns>作成に成功したかどうか</returns>
        public bool CreateLatestFolder()
        {
            // A null result here means only that LATEST has no entry in the folder table; a
            // failure to create the directory throws instead of returning null.
            latestXMLFolderPath = CreateBaseFolder(DLProcessType.LATEST);
            if (latestXMLFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// sendDetails用のフォルダを作成する
        /// </summary>
        /// <returns>作成に成功したかどうか</returns>
        public bool CreateSendDetailsFolder()
        {
            // As with the latest folder, a false result means the SENDDETAILS type has no
            // folder-name entry.
            sendDetailsFolderPath = CreateBaseFolder(DLProcessType.SENDDETAILS);
            if (sendDetailsFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// appLatest.xmlをダウンロードするフォルダを作成する
        /// </summary>
        /// <returns>作成に成功したかどうか</returns>
        public bool CreateAppXMLDLFolder()
        {
            appXMLFolderPath = CreateBaseFolder(DLProcessType.APPXML);
            if (appXMLFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// appの実行ファイルをダウンロードするフォルダを作成する
        /// </summary>
        /// <returns>作成に成功したかどうか</returns>
        public bool CreateAppModuleDLFolder()
        {
            appModuleFolderPath = CreateBaseFolder(DLProcessType.APPMODULE);
            if (appModuleFolderPath == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SmartGS contents用のフォルダ作成
        /// </summary>
        public bool CreateSmartGSDLFolder()
        {
            // ESP do not provide SmartGS contents download
            return false;
        }

        /// <summary>
        /// 圧縮ファイル解凍用のフォルダを作成する
        /// </summary>
        /// <param name="targetFilePath">解凍対象ファイルのパス</param>
        /// <returns>作成したフォルダのパス</returns>
        public string CreateUnZipFolder(string targetFilePath)
        {
            // Null or empty input returns null before any Path call could throw on it.
            if (string.IsNullOrEmpty(targetFilePath))
            {
                return null;
            }

            // For "C:\dl\pkg.zip" the folder name is "pkg" and the folder path is "C:\dl\pkg",
            // next to the archive.
            string newFolderName = Path.GetFileNameWithoutExtension(targetFilePath);
            string unZipFolderPath = Path.Combine(Path.GetDirectoryName(targetFilePath), newFolderName);
            if (File.Exists(unZipFolderPath)) // 同名のファイルが存在するとフォルダ作成時に例外がスローされるので判定
            {
                return null;
            }

            // An existing directory of the same name is not an error, because CreateDirectory
            // returns it as it is.
            return Directory.CreateDirectory(unZipFolderPath).FullName;
        }

        /// <summary>
        /// latest用URLを作成して返す
        /// </summary>
        /// <returns>latest用URL</returns>
        public string GetLatestXMLUrl()
        {
            // The common latest URL is fixed and needs no device ID, unlike the overload below.
            return AppModelConstants.COMMON_LATEST_XML_URL;
        }

        /// <summary>
        /// latest用URLを作成して返す
        /// </summary>
        /// <param name="deviceID">機種ID</param>
        /// <returns>latest用URL</returns>
        public string GetLatestXMLUrl(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // The model URL template takes the normalized device ID as argument {0}, formatted
            // with the invariant culture so the result does not depend on the user's locale.
            string dlUrl = string.Format(CultureInfo.InvariantCulture,
                AppModelConstants.MODEL_LATEST_XML_URL, FormatDeviceID(deviceID));

            return dlUrl;
        }

        /// <summary>
        /// sendDetailsのダウンロードURLを作成して返す
        /// </summary>
        /// <returns>sendDetailsのダウンロードURL</returns>
        public string GetSendDetailsXMLUrl()
        {
            // CanInstallEsp checks the language and runs an operating-system query on every call,
            // so no send-details URL is given where the app cannot be installed.
            if (!ESetupXMLCheckHandler.CanInstallEsp())
            {
                return null;
            }

            // The development flag selects the maintenance send-details URL in place of the normal
            // one.
            return AppModelConstants.IsDevelopmentVersion
                ? AppModelConstants.SEND_DETAILS_MAINTENANCE_XML_URL
                : AppModelConstants.SEND_DETAILS_XML_URL;
        }

        /// <summary>
        /// SmartGS contents用のURLを作成して返す
        /// </summary>
        /// <param name="deviceID">機種ID</param>
        /// <param name="pdr">PDR</param>
        /// <returns>SmartGS用contents URL</returns>
        public string GetSmartGSContentsUrl(string deviceID, string pdr)
        {
            // ESP do not provide SmartGS contents download
            return null;
        }

        /// <summary>
        /// latest用のファイルパスを返す
        /// </summary>
        /// <returns>latest用ファイルパス</returns>
        public string GetLatestFilePath()
        {
            // CreateChildFolder creates the common subfolder on disk as a side effect, so even
            // asking for the path creates the folder. The file name is joined with a literal
            // backslash.
            return (this.CreateChildFolder(latestXMLFolderPath, AppModelConstants.COMMON_LATEST_ID) + "\\" + AppModelConstants.LATEST_XML_NAME);
        }

        /// <summary>
        /// latest用のファイルパスを返す
        /// </summary>
        /// <param name="deviceID">機種ID</param>
        /// <returns>latest用ファイルパス</returns>
        public string GetLatestFilePath(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // The device ID becomes a subfolder name with '/' replaced by '_', so "A/B" gives a
            // folder "A_B" and not two nested levels.
            return (this.CreateChildFolder(latestXMLFolderPath, deviceID) + "\\" + AppModelConstants.LATEST_XML_NAME);
        }

        /// <summary>
        /// sendDetailsのファイルパスを返す
        /// </summary>
        /// <returns>sendDetailsのファイルパス</returns>
        public string GetSendDetailsFilePath()
        {
            // The send-details file sits directly in its base folder, with no common or per-device
            // subfolder.
            return (sendDetailsFolderPath + "\\" + AppModelConstants.SEND_DETAILS_XML_NAME);
        }

        /// <summary>
        /// appXML用のファイルパスを返す
        /// </summary>
        /// <param name="appID">アプリID</param>
        /// <returns>appXMLファイルパスを返す</returns>
        public string GetAppXMLFilePath(string appID)
        {
            if (string.IsNullOrEmpty(appID))
            {
                return null;
            }

            // The file name is the app ID plus the XML extension, placed in the common subfolder
            // of the app XML folder.
            return (this.CreateChildFolder(appXMLFolderPath, AppModelConstants.COMMON_LATEST_ID) + "\\" + appID + AppModelConstants.XML_EXTENSION);
        }

        /// <summary>
        /// appXML用のファイルパスを返す
        /// </summary>
        /// <param name="deviceID">機種ID</param>
        /// <param name="appID">アプリID</param>
        /// <returns>appXMLファイルパスを返す</returns>
        public string GetAppXMLFilePath(string deviceID, string appID)
        {
            // Both IDs are required here, because the device ID names the subfolder and the app ID
            // names the file.
            if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            return (this.CreateChildFolder(appXMLFolderPath, deviceID) + "\\" + appID + AppModelConstants.XML_EXTENSION);
        }

        /// <summary>
        /// app用のファイルパスを返す
        /// </summary>
        /// <param name="appID">アプリID</param>
        /// <returns>appファイルパス</returns>
        public string GetAppModuleFilePath(string appID)
        {
            if (string.IsNullOrEmpty(appID))
            {
                return null;
            }

            // The module file name is the app ID plus the executable extension, placed in the
            // common subfolder.
            return (this.CreateChildFolder(appModuleFolderPath, AppModelConstants.COMMON_LATEST_ID) + "\\" + appID + AppModelConstants.EXE_EXTENSION);
        }

        /// <summary>
        /// app用のファイルパスを返す
        /// </summary>
        /// <param name="deviceID">機種ID</param>
        /// <param name="appID">アプリID</param>
        /// <returns>appファイルパス</returns>
        public string GetAppModuleFilePath(string deviceID, string appID)
        {
            if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(deviceID))
            {
                return null;
            }

            // The device ID names the subfolder, with '/' mapped to '_' as in the other per-device
            // paths.
            return (this.CreateChildFolder(appModuleFolderPath, deviceID) + "\\" + appID + AppModelConstants.EXE_EXTENSION);
        }

        /// <summary>
        /// SmartGS contents用のファイルパスを返す
        /// </summary>
        /// <returns>SmartGS contentsファイルパス</returns>
        public string GetSmartGSFilePath()
        {
            // ESP do not provide SmartGS contents download
            return null;
        }

        /// <summary>
        /// ダウンロードフォルダの一時ファイルの削除
        /// </summary>
        public static void DeleteDLFile()
        {
            // This clears every base folder of every download type, not only those created by this
            // instance, because the folder paths come from the shared table.
            DeleteRoamingFolder();
        }

        /// <summary>
        /// The type is mapped to a folder name through the table. A type with no entry returns null
        /// and touches no disk, while an existing folder is kept as it is.
        /// </summary>
        internal string CreateBaseFolder(DLProcessType dLProcessType)
        {
            string basePath = null;

            if (AppModelDictionaries.DLProcessTypeFolderDictionary.TryGetValue(dLProcessType, out string processType))
            {
                basePath = Path.Combine(AppModelConstants.DOWNLOAD_FOLDER, processType);
                // フォルダを作成する
                Directory.CreateDirectory(basePath);
            }

            return basePath;
        }

        internal string CreateChildFolder(string baseFolderPath, string folderName)
        {
            // Only '/' is replaced, so any other character in the name goes into the path
            // unchanged. The callers above have already rejected an empty name.
            string folderPath = Path.Combine(baseFolderPath, folderName.Replace("/","_"));
            // フォルダを作成する
            Directory.CreateDirectory(folderPath);

            return folderPath;
        }

        /// <summary>
        /// ダウンロードフォルダの一時フォルダの削除
        /// </summary>
        private static void DeleteRoamingFolder()
        {
            // 削除対象になるフォルダを取得する
            foreach (DLProcessType dLProcessType in Enum.GetValues(typeof(DLProcessType)))
            {
                string dlTempFolderName = string.Empty;
                // If the table itself is null, the ?? false skips every type instead of throwing,
                // and types with no entry are skipped as well.
                if (AppModelDictionaries.DLProcessTypeFolderDictionary?.TryGetValue(dLProcessType, out dlTempFolderName) ?? false)
                {
                    string deleteFolderPath = Path.Combine(AppModelConstants.DOWNLOAD_FOLDER, dlTempFolderName);
                    if (Directory.Exists(deleteFolderPath))
                    {
                        // Only folders that exist are deleted, so a folder that was never created
                        // is not an error.
                        DeleteDirctoryWithSubDirectory(deleteFolderPath);
                    }
                }
            }
        }

        /// <summary>
        /// ディレクトリの削除
        /// </summary>
        /// <param name="path">ディレクトリのパス</param>
        private static void DeleteDirctoryWithSubDirectory(string path)
        {
            // 親フォルダの属性を変更
            DirectoryInfo deleteDirectory = new DirectoryInfo(path);
            // Read-only attributes are cleared through the whole tree first, because a recursive
            // delete fails on read-only entries.
            RemoveReadonlyAttribute(deleteDirectory);

            // データフォルダをフォルダごと削除する
            try
            {
                deleteDirectory.Delete(true);
            }
            catch (Exception)
            {
                // The failure is logged and swallowed, so the loop in DeleteRoamingFolder goes on
                // to the folders of the remaining download types.
                CrossModelHandler.TraceLog("Download Directory Delete Failed", nameof(DeleteDirctoryWithSubDirectory));
            }
        }

        /// <summary>
        /// 子フォルダも含めて読み取り専用の属性をなくす
        /// </summary>
        /// <param name="directoryInfo">対象のディレクトリ</param>
        private static void RemoveReadonlyAttribute(DirectoryInfo directoryInfo)
        {
            // 親フォルダの属性を変更
            if ((directoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Setting Normal replaces all the attributes of the folder, not just the read-only
                // flag.
                directoryInfo.Attributes = FileAttributes.Normal;
            }

            // フォルダ配下のファイルの属性を変更
            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes = FileAttributes.Normal;
                }
            }

            // 配下フォルダも再帰的に属性を変更
            foreach (DirectoryInfo info in directoryInfo.GetDirectories())
            {
                // Subfolders are handled depth-first, so every file at every level has its
                // attribute cleared before the delete.
                RemoveReadonlyAttribute(info);
            }
        }

        /// <summary>
        /// URL向けの機種ID記法に変更する
        /// </summary>
        private string FormatDeviceID(string deviceID)
        {
            // For example, "XP-100 Series/B" becomes "xp_100%20series_b": hyphens and slashes turn
            // into underscores, spaces are escaped for the URL, and the whole ID is lowercased.
            return deviceID
                .Replace("-", "_")
                .Replace(" ", "%20")
                .Replace("/", "_")
                .ToLowerInvariant();
        }
    }
}
