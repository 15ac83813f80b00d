/*
 * Places internet shortcut files on the all-users desktop and in an all-users start-menu folder,
 * and opens a web page through the manual service. The constructor takes two services from the
 * supplied list and passes each through LoggerFactory.CreateAutoLogger, and every method works
 * only through those two fields. Each shortcut method returns silently when any argument is null
 * or empty. Otherwise it builds a ".url" path under a common special folder and asks the register
 * service to write it there. No field changes after construction, so the public methods may be
 * called in any order.
 */
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IServices;
using System;
using System.Collections.Generic;

namespace Selnevel.EP.Setup.UseCase.AddonPreparation
{
    /// <summary>
    /// Implementaion of addon preparation usecase
    /// </summary>
    public class EPAddonPreparationUseCase : UseCaseBase, IEPAddonPreparationUseCase
    {

        private readonly IAppInfoRegisterService registerService;
        private readonly IWebManualService webManualService;
        /// <summary>
        /// Name pattern for the first remote UI shortcut, where {0} is the file name; for example,
        /// "Printer" gives "Printer.url".
        /// </summary>
        private readonly string remoteUIFilePath = "{0}.url";
        /// <summary>
        /// Name pattern for later remote UI shortcuts; for example, file name "Printer" with number
        /// 3 gives "Printer 3.url".
        /// </summary>
        private readonly string remoteUIFilePathWithNumber = "{0} {1}.url";
        /// <summary>
        /// Exclusive loop bound in CreateRUIDesktopShortcut, so only the numbers 1 to 254 are tried
        /// under one name.
        /// </summary>
        private readonly int remoteUIshortcutNumberLimit = 255;

        /// <summary>
        /// Initializes a new instance of the EPAddonPreparationUseCase class with service list
        /// </summary>
        /// <param name="serviceList">The Service List</param>
        public EPAddonPreparationUseCase(IEnumerable<object> serviceList) :
            base(serviceList)
        {
            // The as casts give null when the extracted object does not implement the interface,
            // and that null is what gets handed to the logger factory.
            this.registerService = LoggerFactory.CreateAutoLogger<IAppInfoRegisterService>(base.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService);
            this.webManualService = LoggerFactory.CreateAutoLogger<IWebManualService>(base.ExtractService(typeof(IWebManualService)) as IWebManualService);

        }

        /// <summary>
        /// Create shortcut in desktop
        /// </summary>
        /// <param name="urlPath">Shortcut actual path</param>
        /// <param name="fileName">Shortcut link path</param>
        public void CreateDesktopShortcut(string urlPath, string fileName)
        {

            if (string.IsNullOrEmpty(urlPath) ||
                string.IsNullOrEmpty(fileName))
            {
                return;
            }

            string desktopFolder;
            desktopFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDesktopDirectory);
            string shortcutFileName = fileName + ".url";
            string pathName = System.IO.Path.Combine(desktopFolder, shortcutFileName);

            // An existing desktop file is left as it is and only traced, so running this again
            // keeps the shortcut already there.
            if (!System.IO.File.Exists(pathName))
            {
                this.registerService.CreateInternetShortcut(pathName, urlPath);
                CrossModelHandler.TraceLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "CreateShortcut path:{0}  url:{1}", pathName, urlPath));
            }
            else
            {
                CrossModelHandler.TraceLog("DesktopShortcut is already exists.");

            }
        }

        /// <summary>
        /// Create shortcut in desktop
        /// </summary>
        /// <param name="urlPath">Shortcut actual path</param>
        /// <param name="fileName">Shortcut link path</param>
        public void CreateRUIDesktopShortcut(string urlPath, string fileName)
        {

            if (string.IsNullOrEmpty(urlPath) ||
                string.IsNullOrEmpty(fileName))
            {
                return;
            }

            string desktopFolder;
            desktopFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDesktopDirectory);
            // This stays true unless a free name is found, and it alone decides whether the trace
            // after the loop is written.
            bool hasReachedMaximumShortcutsCount = true;

            for (int i = 1; i < this.remoteUIshortcutNumberLimit; i++)
            {
                string shortcutFileName;

                // The first candidate carries no number, and from 2 on the number is appended; for
                // example, if "Printer.url" exists, "Printer 2.url" is tried next.
                if (i == 1)
                {
                    shortcutFileName = string.Format(System.Globalization.CultureInfo.CurrentCulture, this.remoteUIFilePath, fileName);
                }
                else
                {
                    shortcutFileName = string.Format(System.Globalization.CultureInfo.CurrentCulture, this.remoteUIFilePathWithNumber, fileName, i);
                }

                string pathName = System.IO.Path.Combine(desktopFolder, shortcutFileName);

                // The first unused name is taken and the loop stops, so earlier shortcuts are
                // never touched; if all 254 names exist, nothing is written.
                if (!System.IO.File.Exists(pathName))
                {
                    this.registerService.CreateInternetShortcut(pathName, urlPath);
                    hasReachedMaximumShortcutsCount = false;
                    break;
                }
            }

            if (hasReachedMaximumShortcutsCount)
            {
                CrossModelHandler.TraceLog("The number of RUI desktopShortcut is over 255.");

            }
        }

        /// <summary>
        /// Create shortcut in the start menu
        /// </summary>
        /// <param name="urlPath">Shortcut actual path</param>
        /// <param name="folderName">Shortcut link folder path</param>
        /// <param name="fileName">Shortcut name</param>
        public void CreateStartmenuShortcut(string urlPath, string folderName, string fileName)
        {
            if (string.IsNullOrEmpty(urlPath) ||
    string.IsNullOrEmpty(folderName) ||
    string.IsNullOrEmpty(fileName))
            {
                return;
            }

            string startmenuCommonFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            string folderPath = System.IO.Path.Combine(startmenuCommonFolderPath, folderName);

            // The folder is created only when it is missing, and either way the code goes on to
            // the shortcut.
            if (!System.IO.Directory.Exists(folderPath))
            {
                this.registerService.CreateDirectory(folderPath);
            }
            else
            {
                CrossModelHandler.TraceLog("Directory is already exists.");
            }

            string shortcutFileName = fileName + ".url";
            string pathName = System.IO.Path.Combine(folderPath, shortcutFileName);
            // Unlike the desktop methods, there is no existence check here, so
            // CreateInternetShortcut is called even when a file with this name is already present.
            this.registerService.CreateInternetShortcut(pathName, urlPath);
            CrossModelHandler.TraceLog(string.Format(System.Globalization.CultureInfo.InvariantCulture, "CreateShortcut path:{0}  url:{1}", pathName, urlPath));
        }

        /// <summary>
        /// Open the end website from the setup wizard
        /// </summary>
        /// <param name="url">The user guide url</param>
        public void OpenEndWebsite(string url)
        {
            // The url is passed on without the null or empty check the shortcut methods make.
            this.webManualService.OpenWebManualViaBrowser(url);
        }
    }
}
