/*
 * Creates Internet shortcut (.url) files for a URL on the all-users desktop and in an all-users
 * Start menu folder, and opens a URL in a browser. The constructor picks the two services out of
 * the supplied list by type and wraps each with an auto-logger. Every file and folder write goes
 * through the register service, while file and folder existence checks are made directly on the
 * file system. The plain desktop method skips a name that already exists, the remote UI method
 * looks for the first free numbered name, and the Start menu method writes its shortcut without
 * checking for an existing file.
 */
namespace Selnevel.EP.Setup.UseCase.AddonPreparation
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Selnevel.EP.Setup.Core.IUseCases;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IServices;

    /// <summary>
    ///  This class implements IEPAddonPreparationUseCase.
    /// </summary>
    public class EPAddonPreparationUseCase : UseCaseBase, IEPAddonPreparationUseCase
    {
        // Injection
        private readonly IAppInfoRegisterService registerService;

        /// <summary>
        /// Used only by OpenEndWebsite.
        /// </summary>
        private readonly IWebManualService webManualService;

        /// <summary>
        /// Name pattern for the first remote UI shortcut, e.g. "Remote" gives "Remote.url".
        /// </summary>
        private readonly string remoteUIFilePath = "{0}.url";

        /// <summary>
        /// Name pattern for later remote UI shortcuts, e.g. "Remote" and 3 give "Remote 3.url".
        /// </summary>
        private readonly string remoteUIFilePathWithNumber = "{0} {1}.url";

        /// <summary>
        /// The loop stops before reaching this value, so the highest suffix tried is 254.
        /// </summary>
        private readonly int remoteUIshortcutNumberLimit = 255;

        /// <summary>
        /// Initializes new instance of the EPAddonPreparationUseCase class.
        /// </summary>
        /// <param name="serviceList">service object list</param>
        public EPAddonPreparationUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            // Each service is found by its type in the list passed to the base class.
            this.registerService = LoggerFactory.CreateAutoLogger<IAppInfoRegisterService>(base.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService);
            this.webManualService = LoggerFactory.CreateAutoLogger<IWebManualService>(base.ExtractService(typeof(IWebManualService)) as IWebManualService);
        }

        /// <summary>
        ///  This is create desktop shortcut.
        /// </summary>
        /// <param name="urlPath">URL path.</param>
        /// <param name="fileName">file name.</param>
        public void CreateDesktopShortcut(string urlPath, string fileName)
        {
            // A missing URL or name ends the call silently, with no trace log.
            if (string.IsNullOrEmpty(urlPath) || string.IsNullOrEmpty(fileName))
            {
                return;
            }

            string commonDesktop = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
            string temphoge = fileName + ".url";
            string desktoppath = Path.Combine(commonDesktop, temphoge);
            // An existing shortcut with the same name is left as it is and only logged.
            if (!File.Exists(desktoppath))
            {
                this.registerService.CreateInternetShortcut(desktoppath, urlPath);
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "CreateShortcut path:{0}  url:{1}", desktoppath, urlPath));
            }
            else
            {
                CrossModelHandler.TraceLog("DesktopShortcut is already exists.");
            }
        }

        /// <summary>
        ///  This is create desktop shortcut.
        /// </summary>
        /// <param name="urlPath">URL path.</param>
        /// <param name="fileName">file name.</param>
        public void CreateRUIDesktopShortcut(string urlPath, string fileName)
        {
            if (string.IsNullOrEmpty(urlPath) || string.IsNullOrEmpty(fileName))
            {
                return;
            }

            string commonDesktop = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);

            // Stays true only when every candidate name from 1 to 254 already exists.
            bool canNotWriteShortcut = true;
            for (int order = 1; order < this.remoteUIshortcutNumberLimit; order++)
            {
                string remoteUIFile;
                // The first candidate has no number, so a single remote UI shortcut keeps the
                // plain name.
                if (order == 1)
                {
                    remoteUIFile = string.Format(CultureInfo.CurrentCulture, this.remoteUIFilePath, fileName);
                }
                else
                {
                    remoteUIFile = string.Format(CultureInfo.CurrentCulture, this.remoteUIFilePathWithNumber, fileName, order);
                }

                // For example, if "Remote.url" and "Remote 2.url" exist, the loop writes "Remote
                // 3.url".
                string desktoppath = Path.Combine(commonDesktop, remoteUIFile);
                if (!File.Exists(desktoppath))
                {
                    this.registerService.CreateInternetShortcut(desktoppath, urlPath);
                    canNotWriteShortcut = false;
                    // Stops at the first free name, so each call creates at most one file.
                    break;
                }
            }

            if (canNotWriteShortcut)
            {
                CrossModelHandler.TraceLog("The number of RUI desktopShortcut is over 255.");
            }
        }

        /// <summary>
        ///  This is create startmenu shortcut.
        /// </summary>
        /// <param name="urlPath">URL path.</param>
        /// <param name="folderName">folder name.</param>
        /// <param name="fileName">file name.</param>
        public void CreateStartmenuShortcut(string urlPath, string folderName, string fileName)
        {
            // All three values are needed, since the folder name and the file name both form the
            // path.
            if (string.IsNullOrEmpty(urlPath) || string.IsNullOrEmpty(folderName) || string.IsNullOrEmpty(fileName))
            {
                return;
            }

            string commonPrograms = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            string createFolder = Path.Combine(commonPrograms, folderName);
            // The folder is created only if missing, so that the shortcut has a parent directory
            // to go in.
            if (!Directory.Exists(createFolder))
            {
                this.registerService.CreateDirectory(createFolder);
            }
            else
            {
                CrossModelHandler.TraceLog("Directory is already exists.");
            }

            string shortcutName = fileName + ".url";
            string shortcutFile = Path.Combine(createFolder, shortcutName);
            // No existence check is made here, unlike the desktop methods, so the register service
            // is called even when the file already exists.
            this.registerService.CreateInternetShortcut(shortcutFile, urlPath);
            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "CreateShortcut path:{0}  url:{1}", shortcutFile, urlPath));
        }

        /// <summary>
        /// This function is opening web manual via browser.
        /// </summary>
        /// <param name="url">URL Schema.</param>
        public void OpenEndWebsite(string url)
        {
            // The URL is passed on without a null or empty check.
            this.webManualService.OpenWebManualViaBrowser(url);
        }
    }
}
