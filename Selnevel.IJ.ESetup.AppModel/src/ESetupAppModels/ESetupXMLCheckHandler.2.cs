/*
 * Decides which apps are downloaded and whether the running Windows version meets an app's
 * supported-OS entries. The app lists are chosen by market, "jp" or any other. The OS check runs
 * in three steps: ParseOSInfo turns the string entries into numbers, GetCoverOSCheckResult
 * compares each entry whose architecture matches with the running version, and the private
 * IsSupportOS reduces those results by a fixed priority. The static CanInstallEsp is also used by
 * the download handler to decide the send-details URL.
 */
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    ///ESP用XMLチェックのハンドラクラス
    /// </summary>
    public class ESetupXMLCheckHandler : IXMLCheckHandler
    {
        /// <summary>
        /// アプリ対象の言語かどうかを返す
        /// </summary>
        /// <param name="langID">言語ID</param>
        /// <returns>アプリ対象の言語かどうか</returns>
        public bool IsTargetLangApp(string langID)
        {
            // If the installer language is not in the table, esetupLangID stays null, so only a
            // null langID would then match.
            string esetupLangID;

            // インストーラの言語定義からESetupの言語IDを探す
            AppModelDictionaries.EPISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out esetupLangID);

            // 比較してTrue/Falseを返す
            if (langID == esetupLangID)
            {
                return true;
            }

            // アプリ対象の言語ではない
            return false;
        }

        /// <summary>
        /// アプリ対象のアプリかどうかを返す
        /// </summary>
        /// <param name="appID">アプリID</param>
        /// <returns>アプリ対象のアプリかどうか</returns>
        public bool IsRequiredApp(string appID)
        {
            // 市場別に対象アプリをフィルタする
            IEnumerable<string> requiredAppList = (AppModelSettings.Market == "jp") ?
                AppModelDictionaries.RequiredJPAppList : AppModelDictionaries.RequiredOverseadAppList;

            // This is an exact, case-sensitive match against the list for the market.
            foreach (string requiredApp in requiredAppList)
            {
                if (appID == requiredApp)
                {
                    return true;
                }
            }

            // アプリ対象のアプリではない
            return false;
        }

        /// <summary>
        /// ダウンロードの対象外のアプリかどうかを返す
        /// </summary>
        /// <param name="appID">アプリID</param>
        /// <returns>ダウンロードの対象外のアプリかどうか</returns>
        public bool IsIgnoreApp(string appID)
        {
            // ESpはOSによってダウンロード判断が必要
            if (appID == AppModelConstants.ESP_APPID && !CanInstallEsp())
            {
                // The ESP app is dropped whenever the environment cannot install it, before the
                // market ignore lists are consulted.
                return true;
            }

            // 市場別に除外理アプリをフィルタする
            IEnumerable<string> ignoreAppList = (AppModelSettings.Market == "jp") ?
                AppModelDictionaries.JPAppIgnoreList : AppModelDictionaries.OverseadAppIgnoreList;

            foreach (string ignoreApp in ignoreAppList)
            {
                if (appID == ignoreApp)
                {
                    return true;
                }
            }

            // 対象外ではない
            return false;
        }

        /// <summary>
        /// サポートOSかどうかを取得する
        /// </summary>
        /// <param name="supportedOSInfos">サポートOS情報</param>
        /// <returns>サポートOSかどうか</returns>
        public bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfos)
        {
            if (supportedOSInfos == null)
            {
                throw new ArgumentNullException(nameof(supportedOSInfos));
            }

            // The entries are parsed, then compared with the running OS, then reduced to one
            // answer.
            ParseOSInfo(supportedOSInfos, out List<OSInfoForCheck> oSInfoListForCheck);
            GetCoverOSCheckResult(oSInfoListForCheck, out List<OSCompareResult> oSCompareResults);
            return IsSupportOS(oSCompareResults);
        }

        /// <summary>
        /// ESPインストール対象の環境かチェックする
        /// </summary>
        /// <returns>ESPインストール対象の環境かどうか</returns>
        public static bool CanInstallEsp()
        {
            // The language exclusion is checked first, so no operating-system query is made for an
            // excluded language.
            if (AppModelDictionaries.ESPNotSupportLangIDList.Contains(CommonAppModelSettings.ExeLangID))
            {
                return false;
            }

            using (var managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {
                try
                {
                    // First() throws when the query returns no object, and the cast below throws
                    // if ProductType is not a uint; the catch handles both cases as not
                    // installable.
                    using (var managementObjects = managementObjectSearcher.Get())
                    using (var managementObject = managementObjects.OfType<ManagementObject>().First())
                    {
                        // 1にならない場合はワークステーションOS以外で動作している
                        if ((uint)managementObject.GetPropertyValue("ProductType") == 1)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // OS種別の取得に失敗した場合
                    // ワークステーションOS以外で動作していると想定しログを記録する
                    CrossModelHandler.TraceLog("Get OS Product Type Failed:" + ex.Message.ToString(System.Globalization.CultureInfo.InvariantCulture), nameof(CanInstallEsp));
                }
            }

            // This is reached when the product type is not 1 and also when the query failed.
            return false;
        }

        /// <summary>
        /// OSInfo情報の解析
        /// </summary>
        /// <param name="supportedOSInfos">OS情報</param>
        /// <param name="oSInfoListForCheck">解析された情報</param>
        internal void ParseOSInfo(List<ISupportedOSInfo> supportedOSInfos, out List<OSInfoForCheck> oSInfoListForCheck)
        {
            // Entries are skipped without notice when the architecture is not an integer or the
            // version is not exactly "major.minor". For example, "6.1" gives major 6 and minor 1,
            // while "10.0.1" is dropped.
            oSInfoListForCheck = new List<OSInfoForCheck>();
            foreach (ISupportedOSInfo supportedOSInfo in supportedOSInfos)
            {
                OSInfoForCheck oSInfoForCheck = new OSInfoForCheck();
                if (int.TryParse(supportedOSInfo.Architecture, out int arch))
                {
                    oSInfoForCheck.Arch = arch;
                    List<string> osVerSplit = supportedOSInfo.OsVer?.Split('.').ToList();
                    if (osVerSplit != null && osVerSplit.Count == 2 &&
                        int.TryParse(osVerSplit[0], out int osMajor) && int.TryParse(osVerSplit[1], out int osMinor))
                    {
                        oSInfoForCheck.OSMajor = osMajor;
                        oSInfoForCheck.OSMinor = osMinor;

                        // SPバージョンが"S"で終わる場合はサポート停止のOS
                        if (supportedOSInfo.SpVer.EndsWith("S", StringComparison.InvariantCulture))
                        {
                            // An SP version ending in "S" marks the entry as a stopped OS. Later,
                            // a version lower than the running one counts as a hard limit instead
                            // of plain "lower".
                            oSInfoForCheck.IsStopOS = true;
                        }

                        oSInfoListForCheck.Add(oSInfoForCheck);
                    }
                }
            }
        }

        /// <summary>
        /// Entries with another architecture add no result. For the rest the major version is
        /// compared first and the minor only when the majors are equal. For example, on Windows
        /// 10.0 an entry of 6.1 gives LOW, or LOW_LIMIT if it is a stopped OS.
        /// </summary>
        private void GetCoverOSCheckResult(List<OSInfoForCheck> oSInfoListForCheck, out List<OSCompareResult> oSCompareResults)
        {
            oSCompareResults = new List<OSCompareResult>();
            foreach (OSInfoForCheck oSInfoForCheck in oSInfoListForCheck)
            {
                if (IsMatchArchitecture(oSInfoForCheck.Arch))
                {
                    if (oSInfoForCheck.OSMajor > Environment.OSVersion.Version.Major)
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_HIGH);
                    }
                    else if (oSInfoForCheck.OSMajor < Environment.OSVersion.Version.Major)
                    {
                        if (oSInfoForCheck.IsStopOS)
                        {
                            oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW_LIMIT);
                        }
                        else
                        {
                            oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW);
                        }
                    }
                    else if (oSInfoForCheck.OSMinor > Environment.OSVersion.Version.Minor)
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_HIGH);
                    }
                    else if (oSInfoForCheck.OSMinor < Environment.OSVersion.Version.Minor)
                    {
                        if (oSInfoForCheck.IsStopOS)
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
        }

        private static bool IsMatchArchitecture(int archInfo)
        {
            // An entry value of 1 means a 64-bit OS and 0 means a 32-bit OS. Any other value never
            // matches, so that entry adds no result.
            if (archInfo == 1 && Environment.Is64BitOperatingSystem)
            {
                return true;
            }

            if (archInfo == 0 && !Environment.Is64BitOperatingSystem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The results are reduced by priority. An empty list, which includes the case where every
        /// entry was skipped, returns false. Otherwise any MATCH gives true, then any LOW_LIMIT
        /// gives false, then any LOW_SP gives true, then any HIGH gives false, and anything left
        /// gives true. For example, {HIGH, LOW} gives false, while {LOW} alone gives true.
        /// </summary>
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

            // To support past versions
            // If none of the upper and lower limits of the OS are set, will result in a support.
            return true;
        }

        /// <summary>
        /// This is a plain linear membership test over the result list.
        /// </summary>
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
    /// Holds one supported-OS entry after parsing. The architecture and version are integers, and
    /// IsStopOS is false unless ParseOSInfo sets it.
    /// </summary>
    internal class OSInfoForCheck
    {
        internal int OSMajor { get; set; }

        internal int OSMinor { get; set; }

        internal int Arch { get; set; }

        internal string SPVer { get; set; } = "0";

        internal bool IsStopOS { get; set; } = false;
    }
}
