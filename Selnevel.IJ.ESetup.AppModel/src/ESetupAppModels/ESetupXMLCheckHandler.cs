/*
 * Decides whether an app entry from the downloaded XML fits the current language, whether it must
 * be skipped, and whether any of its supported-OS entries fits the running Windows. IsSupportOS
 * works in three stages. ParseOSInfo turns raw entries into OSInfoForCheck objects.
 * GetCoverOSCheckResult compares each entry of matching bitness with the running version and
 * records an OSCompareResult. The private IsSupportOS then picks one answer from those results by
 * priority. CanInstallEsp decides, by language and by WMI product type, whether the ESP_APPID app
 * is allowed, and the download handler calls it too.
 */
using System;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using System.Management;
using Selnevel.IJ.Common.Utility;
using System.Globalization;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// Ya実装YXMLチFbNAv
    /// </summary>
    public class ESetupXMLCheckHandler : IXMLCheckHandler
    {
        /// <summary>
        /// With major version 10, a build at or above this value is treated as major 11. This
        /// applies both to versions parsed from the XML and to the running OS.
        /// </summary>
        private static readonly int Win11MinimumBuild = 22000;

        /// <summary>
        /// w蚾ꂽIDgAv債AdfBNgORڋꂽl苁dlԂ܂B
        /// </summary>
        /// <param name="langID">OID</param>
        /// <returns>adfBNgOׂYXMLŁAꂽORtO^B</returns>
        public bool IsTargetLangApp(string langID)
        {
            string isoLangid;
            // When ExeLangID has no mapping, TryGetValue leaves isoLangid null, and then only a
            // null langID counts as a match.
            AppModelDictionaries.EPISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out isoLangid);

            if (langID == isoLangid)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// w蚾ꂽAvIDponYXMLɂKvAvł邩₢킹܂B
        /// </summary>
        /// <param name="appID">AvID</param>
        /// <returns>ꂽAvYXMLɂKvAvł邩U</returns>
        public bool IsRequiredApp(string appID)
        {
            return false;
        }

        /// <summary>
        /// 󂯎AvIDpɖ蓖ĂēKpOɓOZq邩₢킹܂B
        /// </summary>
        /// <param name="appID">AvID</param>
        /// <returns>O{gPgȂ΁auetalseȂ΁avue⃂WՁG</returns>
        public bool IsIgnoreApp(string appID)
        {
            // Only the ESP_APPID app can be ignored, and only when CanInstallEsp fails. That check
            // runs a WMI query on every call.
            if (appID == AppModelConstants.ESP_APPID && !CanInstallEsp())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 󂯎ISupportedOSInfolXg1XJ܂ܐ݂OSɑΉׂĂ邩₢킹
        /// AvꂽORȄcdlԂ܂B
        /// </summary>
        /// <param name="supportedOSInfos">ݒݒ菇EʐM菇̍łʂɂȂtH_[</param>
        /// <returns>Ttrue/false:truestopÃtH_[WՂ̑Ώۂɑ΂Av𒼐ڎs`FbN</returns>
        public bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfos)
        {
            List<OSInfoForCheck> osInfoListForCheck;

            // Entries that fail to parse are dropped, so if no entry is usable the result list is
            // empty and the answer is false.
            if (supportedOSInfos == null)
            {
                throw new ArgumentNullException(nameof(supportedOSInfos));
            }

            ParseOSInfo(supportedOSInfos, out osInfoListForCheck);

            List<OSCompareResult> oSCompareResults;
            GetCoverOSCheckResult(osInfoListForCheck, out oSCompareResults);

            return IsSupportOS(oSCompareResults);
        }

        /// <summary>
        /// Esp@\\Ob`Θ荇Ă悢ԂB
        /// </summary>
        /// <returns>TEsp@\"o\"𖞂\΁atrueBȊȂ΁afalseB</returns>
        public static bool CanInstallEsp()
        {
            // Languages in ESPNotSupportLangIDList rule ESP out before any WMI query is made.
            if (AppModelDictionaries.ESPNotSupportLangIDList.Contains(CommonAppModelSettings.ExeLangID))
            {
                return false;
            }

            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(@"SELECT * FROM Win32_OperatingSystem"))
            {
                try
                {
                    // Win32_OperatingSystem ProductType is 1 for workstation editions and 2 or 3
                    // for domain controllers and servers, so only client Windows passes. If no
                    // instance comes back, First throws, and the catch below handles it.
                    using (ManagementObjectCollection results = mos.Get())
                    using (ManagementObject os = results.OfType<ManagementObject>().First())
                    {
                        return (uint)os.GetPropertyValue(@"ProductType") == 1;
                    }
                }
                catch (Exception e)
                {
                    CrossModelHandler.TraceLog("Get OS Product Type Failed:" + e.Message.ToString(CultureInfo.InvariantCulture));
                    // Any WMI failure is logged and counts as not installable; it is never
                    // rethrown.
                    return false;
                }
            };
        }


        /// <summary>
        /// ݒݒ菇EʐM菇̍łʂɂȂtH_[
        /// </summary>
        /// <param name="supportedOSInfos">
        /// ݒݒ菇EʐM菇̍łʂɂȂtH_[
        /// </param>
        /// <param name="oSInfoListForCheck">
        /// OSVerXp񌟍fݒݒ菇EʐM菇̍łʂƂȂtH_[
        /// </param>
        internal void ParseOSInfo(List<ISupportedOSInfo> supportedOSInfos, out List<OSInfoForCheck> oSInfoListForCheck)
        {
            oSInfoListForCheck = new List<OSInfoForCheck>();
            foreach (ISupportedOSInfo supportedOSInfo in supportedOSInfos)
            {
                int outTmp;
                int osMajor;
                int osMinor;

                OSInfoForCheck oSInfoForCheck = new OSInfoForCheck();

                if (!int.TryParse(supportedOSInfo.Architecture, out outTmp))
                {
                    continue;
                }

                oSInfoForCheck.Arch = outTmp;

                // Worked examples: "6.1" gives 6 and 1. "10.0.22000" gives 11 and 0. "10" fails
                // and the entry is dropped.
                if (!TrySplitOsVer(supportedOSInfo.OsVer, out osMajor, out osMinor))
                {
                    continue;
                }

                oSInfoForCheck.OSMajor = osMajor;
                oSInfoForCheck.OSMinor = osMinor;

                // An SpVer ending in an uppercase "S" (ordinal comparison) marks a stop entry. If
                // the running OS is newer than a stop entry and no entry matches, the whole check
                // fails.
                if (supportedOSInfo.SpVer.EndsWith("S", StringComparison.InvariantCulture))
                {
                    oSInfoForCheck.IsStopOS = true;
                }

                oSInfoListForCheck.Add(oSInfoForCheck);
            }

            return;
        }

        /// <summary>
        /// Overridable, so a subclass can supply the version that GetCoverOSCheckResult compares
        /// against.
        /// </summary>
        protected internal virtual void SetExecuteOSVersion(out int osMajor, out int osMinor, out int osBuild)
        {
            osMajor = Environment.OSVersion.Version.Major;
            osMinor = Environment.OSVersion.Version.Minor;
            osBuild = Environment.OSVersion.Version.Build;
        }

        private static bool TrySplitOsVer(string osVer, out int osMajor, out int osMinor)
        {
            osMajor = 0;
            osMinor = 0;

            List<string> osVerList = osVer?.Split('.').ToList();

            if (osVerList == null)
            {
                return false;
            }

            if (osVerList.Count != 2 && osVerList.Count != 3)
            {
                return false;
            }

            if (!int.TryParse(osVerList.ElementAtOrDefault(0), out osMajor) ||
                !int.TryParse(osVerList.ElementAtOrDefault(1), out osMinor))
            {
                return false;
            }

            // The third part is read only for major 10. For any other major it is ignored, so
            // "6.1.abc" still parses as 6.1.
            if (osVerList.Count == 3)
            {
                if (osMajor != 10)
                {
                    return true;
                }

                // For major 10, a non-numeric build such as "10.0.x" makes the whole entry fail.
                if (!int.TryParse(osVerList.ElementAtOrDefault(2), out int osBuild))
                {
                    return false;
                }

                if (osBuild >= Win11MinimumBuild)
                {
                    osMajor = 11;
                }
            }

            return true;
        }

        private void GetCoverOSCheckResult(List<OSInfoForCheck> oSInfoListForCheck, out List<OSCompareResult> oSCompareResults)
        {
            int osMajor;
            int osMinor;
            int osBuild;
            SetExecuteOSVersion(out osMajor, out osMinor, out osBuild);
            // The running OS gets the same 10-to-11 mapping as the parsed entries, so both sides
            // compare on one scale. Running build 19045 stays 10.0, while build 22621 becomes
            // 11.0.
            if (osMajor == 10 && osBuild >= Win11MinimumBuild)
            {
                osMajor = 11;
            }

            oSCompareResults = new List<OSCompareResult>();
            foreach (OSInfoForCheck oSInfo in oSInfoListForCheck)
            {
                // Entries for the other bitness add no result at all, so they neither help nor
                // block.
                if (!IsMatchArchitecture(oSInfo.Arch))
                {
                    continue;
                }

                // Major decides first, minor only on a tie, and the build is never compared. With
                // the running OS at 10.0: entry 11.0 gives HIGH. Entry 6.1 gives LOW, or LOW_LIMIT
                // if it is a stop entry. Entry 10.0 gives MATCH.
                if (oSInfo.OSMajor > osMajor)
                {
                    oSCompareResults.Add(OSCompareResult.OS_COMPARE_HIGH);
                }
                else if (oSInfo.OSMajor < osMajor)
                {
                    if (oSInfo.IsStopOS)
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW_LIMIT);
                    }
                    else
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW);
                    }
                }
                else if (oSInfo.OSMinor > osMinor)
                {
                    oSCompareResults.Add(OSCompareResult.OS_COMPARE_HIGH);
                }
                else if (oSInfo.OSMinor < osMinor)
                {
                    if (oSInfo.IsStopOS)
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW_LIMIT);
                    }
                    else
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW);
                    }
                }
                else
                {
                    oSCompareResults.Add(OSCompareResult.OS_COMPARE_MATCH);
                }
            }
        }

        private static bool IsMatchArchitecture(int archInfo)
        {
            // 1 matches only a 64-bit OS and 0 only a 32-bit OS; any other value never matches.
            if (archInfo == 1 && Environment.Is64BitOperatingSystem)
            {
                return true;
            }
            else if (archInfo == 0 && !Environment.Is64BitOperatingSystem)
            {
                return true;
            }

            return false;
        }

        private bool IsSupportOS(List<OSCompareResult> oSInfoListForCheck)
        {
            if (oSInfoListForCheck == null)
            {
                throw new ArgumentNullException(nameof(oSInfoListForCheck));
            }

            if (oSInfoListForCheck.Count == 0)
            {
                return false;
            }

            // The checks run in priority order, not by count, so any MATCH wins. For example,
            // [LOW, HIGH] gives false, [LOW] gives true, and [HIGH, MATCH] gives true.
            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_MATCH))
            {
                return true;
            }

            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_LOW_LIMIT))
            {
                return false;
            }

            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_LOW_SP))
            {
                return true;
            }

            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_HIGH))
            {
                return false;
            }

            // Reached only when every result is LOW, meaning the running OS is newer than all
            // listed entries and none of them is a stop entry.
            return true;
        }

        private static bool IsExistsOSResult(List<OSCompareResult> oSInfoListForCheck, OSCompareResult oSCompareResult)
        {
            foreach (OSCompareResult result in oSInfoListForCheck)
            {
                if (result == oSCompareResult)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Holds one parsed supported-OS entry: major and minor after the Windows 11 mapping, the
    /// architecture code, and the stop flag taken from the SpVer suffix.
    /// </summary>
    internal class OSInfoForCheck
    {
        internal int OSMajor { get; set; }
        internal int OSMinor { get; set; }
        internal int Arch { get; set; }

        internal bool IsStopOS { get; set; }
        internal string SPVer { get; set; } = "0";
    }
}
