/*
 * Builds help links for the setup screens. A controller class name selects either a web manual
 * address or the device's portal page. Portal and online manual links come from per-device
 * templates in shared storage, filled with an encoded device ID and an ISO language code. When no
 * template is found, the fixed PortalSite address is returned.
 */
using System;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// E}jA|[^Lg蓯A̐
    /// </summary>
    public static class ESetupWebManualProcessor
    {
        /// <summary>
        /// E}jAURL𒊏oB
        /// </summary>
        /// <param name="className">Rg[NX</param>
        /// <param name="deviceID">fID</param>
        /// <returns>E}jAURŁAꂽ₵NG[URԂB</returns>
        public static string GetManualUrl(string className, string deviceID)
        {
            // The finish screen always gets the device portal link instead of a manual page.
            if (className == "FinishViewModelBase")
            {
                return GetPortalSiteUrl(deviceID);
            }

            // The lookup is keyed first by class name, then by the culture ID. If the inner value
            // were "123", the result would be WebManualURL followed by "?rid=123".
            if (AppModelDictionaries.UrlDictionary.Keys.Contains(className)
                && AppModelDictionaries.UrlDictionary[className].TryGetValue(Common.ViewModel.Properties.CommonViewModelSettings.ExeLangCultureID, out string lang))
            {
                return AppModelConstants.WebManualURL + "?rid=" + lang;
            }
            return AppModelConstants.DefaultURL;
        }

        /// <summary>
        /// MyiCANONݎ󂯎fID|[^Ɋ܂܂̎nURL𐶐đԂB
        /// </summary>
        /// <param name="deviceID">f</param>
        /// <returns>|[^̎UR</returns>
        public static string GetPortalSiteUrl(string deviceID)
        {
            // Only the first stored record and its first residence are searched, and the device is
            // matched by ModelName. A missing level at any point yields null.
            IEPDevice epDevice = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault()?.Residences?.FirstOrDefault()?.DeviceList?.Where(d => d.ModelName == deviceID)?.FirstOrDefault();

            if (!string.IsNullOrEmpty(epDevice?.PortalSite))
            {
                // The template takes the encoded device ID as {0} and the ISO language code as
                // {1}.
                return string.Format(epDevice.PortalSite, GetEncodeDeviceID(deviceID), GetISOLangID());
            }

            return AppModelConstants.PortalSite;
        }

        /// <summary>
        /// MyiCANONݎ󂯎fID|[^Ɋ܂܂̎nURL𐶐đԂB
        /// </summary>
        /// <param name="deviceID">f</param>
        /// <returns>|[^̎UR</returns>
        public static string GetOnlineManualUrl(string deviceID)
        {
            IEPDevice epDevice = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().FirstOrDefault()?.Residences?.FirstOrDefault()?.DeviceList?.Where(d => d.ModelName == deviceID)?.FirstOrDefault();

            if (!string.IsNullOrEmpty(epDevice?.OnlineManual))
            {
                return string.Format(epDevice.OnlineManual, GetEncodeDeviceID(deviceID), GetISOLangID());
            }

            return AppModelConstants.PortalSite;
        }

        private static string GetEncodeDeviceID(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return AppModelConstants.DeviceDefault;
            }

            // Only spaces are encoded, so "AB 100" becomes "AB%20100". A null or empty ID falls
            // back to DeviceDefault.
            return deviceID.Replace(" ", "%20");
        }

        private static string GetISOLangID()
        {
            if (AppModelDictionaries.EPISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out string langID))
            {
                return langID;
            }

            return AppModelConstants.LangDefault;
        }
    }
}
