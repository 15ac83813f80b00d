/*
 * Prepares the post-install extras for the first printer in shared storage: a desktop shortcut to
 * its online manual, a desktop shortcut to its web page, opening that page, and a reboot check.
 * Each public method reads the shared printer store on its own. It builds a URL and a shortcut
 * name from the printer's address and device ID, then hands them to the wrapped addon use case,
 * which does the actual work. Web page actions apply only to infrastructure printers; for any
 * other printer they do nothing.
 */
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.ESetupAppModels;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using System;
using System.Globalization;
using System.Linq;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// addon use case
    /// </summary>
    public sealed class ESetupAddonPreparationUseCase : AppUseCaseBase, IESetupAddonPreparationUseCase
    {
        /// <summary>
        /// Wrapped in an auto-logger by the constructor; stays null when the given use case does
        /// not implement the expected interface.
        /// </summary>
        private readonly IEPAddonPreparationUseCase addonPreparationUseCase;
        private readonly string remoteUIurlIPv4 = "http://{0}/";
        private readonly string remoteUIurlIPv6 = "http://[{0}]/";

        // convert usesless symbol
        private readonly char[] windowsFileNameUeslessSymbols = { '\\', '/', ':', '*', '?', '<', '>', '|' };

        /// <summary>
        /// Each symbol in the list above is replaced one for one by this character, so a shortcut
        /// name keeps its length.
        /// </summary>
        private readonly char underscore = '_';

        /// <summary>
        /// ESetup addon preparation use case
        /// </summary>
        /// <param name="useCase">use case instance</param>
        public ESetupAddonPreparationUseCase(object useCase)
            : base(useCase)
        {
            if (UseCase is IEPAddonPreparationUseCase iUseCase)
            {
                addonPreparationUseCase = LoggerFactory.CreateAutoLogger<IEPAddonPreparationUseCase>(iUseCase);
            }
        }

        /// <summary>
        /// Create Desktop shortcut
        /// </summary>
        public void CreateDesktopShortcut()
        {
            IPrinter selectedPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            // Both the URL and the shortcut name must cope with a missing printer, since the
            // device ID is passed as null when storage is empty.
            string url = ESetupWebManualProcessor.GetOnlineManualUrl(selectedPrinter?.DeviceID);
            string startMenuManualName = GetShortCutFileName(selectedPrinter?.DeviceID);
            addonPreparationUseCase.CreateDesktopShortcut(url, startMenuManualName);
        }

        /// <summary>
        /// Check whether reboot is needed
        /// </summary>
        /// <returns>whether reboot is needed</returns>
        public bool IsNeedReboot()
        {
            // whether better to check driver installer and other installer.
            var otherInstaller = StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly()
                .Where(x => x.IsNeedReboot).FirstOrDefault();
            var driverInstaller = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly()
                .Where(x => x.IsNeedReboot).FirstOrDefault();
            // A reboot is needed as soon as at least one installer in either store, general or
            // driver, reports that it needs one.
            if (otherInstaller == null && driverInstaller == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check is it need to create RUI shortcut
        /// </summary>
        /// <returns>is it need to create RUI shortcut</returns>
        public bool IsAvailableCreateRUIShortcutSetting()
        {
            IPrinter selectedPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            // Only infrastructure printers have an IP address to build a web page URL from.
            if (selectedPrinter is IInfraPrinter)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Create RUI desktop shortcut
        /// </summary>
        public void CreateRUIDesktopShortcut()
        {
            IPrinter selectedPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (selectedPrinter is IInfraPrinter info)
            {
                string url = this.GetRUI_URL(info);

                // convert usesless symbol
                string resultName = ConvertUselessSymbol(selectedPrinter.DeviceID);

                // Create RUI desktop shortcut to open website.
                this.addonPreparationUseCase.CreateRUIDesktopShortcut(url, resultName);
            }
        }

        /// <summary>
        /// Open RUI website.
        /// </summary>
        public void OpenRUIWebsite()
        {
            IPrinter selectedPrinter = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (selectedPrinter is IInfraPrinter info)
            {
                string url = this.GetRUI_URL(info);
                this.addonPreparationUseCase.OpenEndWebsite(url);
            }
        }

        private string GetRUI_URL(IInfraPrinter printerInfo)
        {
            string url = string.Empty;
            if (printerInfo.IsIPv4Printer)
            {
                // IPv4 url.
                url = string.Format(CultureInfo.CurrentCulture, this.remoteUIurlIPv4, printerInfo.IPAddressStr);
            }
            else if (printerInfo.IsIPv6Printer)
            {
                // IPv6 url.
                url = string.Format(CultureInfo.CurrentCulture, this.remoteUIurlIPv6, printerInfo.IPAddressStr);
            }

            return url;
        }

        private string ConvertUselessSymbol(string value)
        {
            string resultName = value;

            // convert useless symbol.
            if (!string.IsNullOrEmpty(resultName))
            {
                // Every symbol Windows forbids in file names becomes an underscore, e.g. ABC/1:2
                // becomes ABC_1_2; null or empty input is returned as is.
                foreach (var item in this.windowsFileNameUeslessSymbols)
                {
                    resultName = resultName.Replace(item, this.underscore);
                }
            }

            return resultName;
        }

        private string GetShortCutFileName(string deviceID)
        {
            // Searches the first residence's device list for a model named like the device ID; any
            // missing level in this chain yields null, so the generic name is used.
            if (!string.IsNullOrEmpty(StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault()
                ?.Residences?.FirstOrDefault()?.DeviceList?.Where(d => d.ModelName == deviceID).FirstOrDefault()?.OnlineManual))
            {
                // When an online manual entry exists, the name comes from a resource pattern whose
                // %s is replaced by the device ID, with symbols forbidden in file names converted.
                return AppModelResources.StartMenuManualFolderString.Replace("%s", ConvertUselessSymbol(deviceID));
            }
            else
            {
                return AppModelResources.DesktopShortWebManualString;
            }
        }
    }
}
