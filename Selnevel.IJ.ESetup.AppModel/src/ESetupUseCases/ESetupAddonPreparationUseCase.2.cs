/*
 * Lets the add-on preparation step create desktop shortcuts, check for a pending reboot and open a
 * printer's remote UI. Each action is handed to the IEPAddonPreparationUseCase that the
 * constructor takes from the base class's UseCase and wraps with an auto-logger. Reboot state and
 * printer details are read from shared read-only storage, not from parameters. The three printer
 * methods look only at the first stored printer, and they act only when that printer is an
 * IInfraPrinter. They build the URL with GetRUI_URL, and the shortcut name is the printer's
 * DeviceID passed through ConvertUselessSymbol.
 */
using System;
using System.Globalization;
using System.Linq;
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// This class implements the EP Addon Preparation Use Case.
    /// </summary>
    public sealed class ESetupAddonPreparationUseCase : AppUseCaseBase, IESetupAddonPreparationUseCase
    {
        /// <summary>
        /// Logger-wrapped delegate for every shortcut and website call. It stays null when the
        /// constructor's argument does not implement IEPAddonPreparationUseCase, so the public
        /// methods that use it require that interface.
        /// </summary>
        private readonly IEPAddonPreparationUseCase addonPreparationUseCase;
        private readonly string remoteUIurlIPv4 = "http://{0}/";
        private readonly string remoteUIurlIPv6 = "http://[{0}]/";
        /// <summary>
        /// Each of these characters becomes the underscore below when a DeviceID is turned into a
        /// shortcut file name.
        /// </summary>
        private readonly char[] windowsFileNameUeslessSymbols = new char[]
        {
            '/',
            '\\',
            ':',
            '*',
            '?',
            '<',
            '>',
            '|'
        };

        private readonly char underscore = '_';

        /// <summary>
        /// 此クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="useCase">有効性状態を照会するUseCaseオブジェクト</param>
        public ESetupAddonPreparationUseCase(object useCase)
            : base(useCase)
        {
            // The pattern variable shadows the field of the same name, which is why the assignment
            // needs the this. qualifier.
            if (UseCase is IEPAddonPreparationUseCase addonPreparationUseCase)
            {
                this.addonPreparationUseCase = LoggerFactory.CreateAutoLogger(addonPreparationUseCase);
            }
        }

        /// <summary>
        /// 取説CDフォルダにショートカットを作成する
        /// </summary>
        public void CreateDesktopShortcut()
        {
            var webManualUrl = AppModelConstants.PortalSite;
            var webManualName = AppModelResources.DesktopShortWebManualString;

            addonPreparationUseCase.CreateDesktopShortcut(webManualUrl, webManualName);
        }

        /// <summary>
        /// 再起動の必要があるかを判定する
        /// </summary>
        /// <returns>更新が必要な場合はtrue</returns>
        public bool IsNeedReboot()
        {
            // インストール
            var installerIsNeedReboot = StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly()
                .Where(x => x.IsNeedReboot).FirstOrDefault() as IInstaller;

            // Driver installers are held in their own storage, so both collections are scanned. In
            // each, FirstOrDefault stops at the first entry whose IsNeedReboot is set.
            var driverInstalllerIsNeedReboot = StorageFactory.GetSharedInstanceAsReadOnly<IDrvInstaller>().ListAllAsReadOnly()
                .Where(x => x.IsNeedReboot).FirstOrDefault() as IDrvInstaller;

            // A reboot is reported when either scan found a flagged entry. Empty storage in both
            // yields false.
            if(installerIsNeedReboot == null && driverInstalllerIsNeedReboot == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// IJ Printer セットアップを使用するかを判定する
        /// </summary>
        /// <returns>使用する場合 : true </returns>
        public bool IsAvailableCreateRUIShortcutSetting()
        {
            // Only the first stored printer is checked. If it is not an IInfraPrinter, the answer
            // is false even when a later entry is one, which matches what CreateRUIDesktopShortcut
            // and OpenRUIWebsite will act on.
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault() as IInfraPrinter;

            return printer is not null;
        }

        /// <summary>
        /// RUIのショートカットを作成する
        /// </summary>
        public void CreateRUIDesktopShortcut()
        {
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault() as IInfraPrinter;

            if(printer is not null)
            {
                // This is an empty string when the printer reports neither IPv4 nor IPv6, and it
                // is passed on unchanged.
                var rui_url = GetRUI_URL(printer);
                var shortcutName = ConvertUselessSymbol(printer.DeviceID);
                addonPreparationUseCase.CreateRUIDesktopShortcut(rui_url, shortcutName);
            }
        }

        /// <summary>
        /// RemoteUIのwwwサイトを開く
        /// </summary>
        public void OpenRUIWebsite()
        {
            var printer = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault() as IInfraPrinter;

            if(printer is not null)
            {
                var rui_url = GetRUI_URL(printer);
                addonPreparationUseCase.OpenEndWebsite(rui_url);
            }
        }

        private string GetRUI_URL(IInfraPrinter printerInfo)
        {
            // Stays empty when neither address flag is set; IPv4 is tested first if both are.
            var rui_url = string.Empty;
            if (printerInfo.IsIPv4Printer)
            {
                rui_url = string.Format(CultureInfo.CurrentCulture, remoteUIurlIPv4, printerInfo.IPAddressStr);
            }
            else if (printerInfo.IsIPv6Printer)
            {
                rui_url = string.Format(CultureInfo.CurrentCulture, remoteUIurlIPv6, printerInfo.IPAddressStr);
            }

            return rui_url;
        }

        /// <summary>
        /// 使用できないシンボルが含まれている場合に、アンダーバーに置き換える
        /// </summary>
        /// <param name="value">ショートカットに使用する名前</param>
        /// <returns>アンダーバーに置換した文字列</returns>
        private string ConvertUselessSymbol(string value)
        {
            var result = value;

            if (!string.IsNullOrEmpty(result))
            {
                // Replacements are applied one character at a time to the running result, so
                // "LAN:A/B" becomes "LAN_A_B". A null or empty value is returned as it is.
                foreach (var c in windowsFileNameUeslessSymbols)
                {
                    result = result.Replace(c, underscore);
                }
            }

            return result;
        }
    }
}
