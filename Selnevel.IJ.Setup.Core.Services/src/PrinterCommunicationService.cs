/*
 * Reads and sets printer values over ivec through a handler built on each call for the current
 * TargetPrinter. USB printers go through the PU3 wrapper, addressed by port name, and
 * infrastructure printers go through the PU2 wrapper, addressed by IP address string. Each public
 * method picks a tag list and a settings object. The settings are the normal ones, or the SmartGS
 * variant for the pre-SmartGS read. The method then calls one of the private pass-throughs to the
 * handler and reads the first value of each requested tag. TargetPrinter must be set to one of
 * those two printer kinds first; otherwise creating the handler throws.
 */
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Selnevel.IJ.Setup.Core.Services
{
    public class PrinterCommunicationService : ServiceBase, IPrinterCommunicationService
    {
        /// <summary>
        /// Wrappers chosen in the constructor. The PU2 one serves infrastructure printers and the
        /// PU3 one serves USB printers. The XML wrapper goes to every handler alongside whichever
        /// of the two applies.
        /// </summary>
        private readonly ICnmpu2Wrapper cnmpu2wapper;
        private readonly ICnmpu3Wrapper cnmpu3wapper;
        private readonly ICnclxmlWrapper cnclxmlWapper;

        public PrinterCommunicationService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // Takes the first entry of each wrapper interface from the list and wraps it in an
            // auto-logging proxy, so later handler calls go through that proxy. If the list holds
            // no entry of a type, null is what gets passed to CreateAutoLogger.
            cnmpu2wapper = LoggerFactory.CreateAutoLogger<ICnmpu2Wrapper>(dllWrapperList.FirstOrDefault(d => d is ICnmpu2Wrapper) as ICnmpu2Wrapper);
            cnmpu3wapper = LoggerFactory.CreateAutoLogger<ICnmpu3Wrapper>(dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
            cnclxmlWapper = LoggerFactory.CreateAutoLogger<ICnclxmlWrapper>(dllWrapperList.FirstOrDefault(d => d is ICnclxmlWrapper) as ICnclxmlWrapper);
        }

        /// <summary>
        /// 通信対象プリンター
        /// </summary>
        public IPrinter TargetPrinter { get; set; }

        /// <summary>
        /// 通知系エラーかどうかを取得する
        /// </summary>
        /// <param name="isSkipNotifyError">通知系エラーを無視するか</param>
        /// <param name="previousSupportCode">前回のサポートコード</param>
        /// <param name="tagResultPairs">通知エラーが起こっている場合の取得した値,通知エラーが起こっていない場合は空</param>
        /// <returns>true: 通知エラー発生中, false:通知エラーではない, 取得失敗</returns>
        public bool IsNotifyDeviceError(bool isSkipNotifyError, string previousSupportCode, out Dictionary<string, string> tagResultPairs)
        {
            // Created up front so the out parameter is a non-null dictionary on every path,
            // including when no read succeeds.
            tagResultPairs = new Dictionary<string, string>();
            string curSupportCode = null;//初始化变量
            string pdr = null;//初始化
            // Set once any read succeeds; the finally block uses it to decide whether to expose
            // the values read.
            bool isPrintStatusSuccess = false;

            try
            {
                var targetTags = new List<string>() {CoreConstants.IvecTagInitialSetupMode, CoreConstants.IvecTagCurrentSupportCode_Print, CoreConstants.IvecTagPDR };

                var ivecInfo = GetIvecSettingInfo();

                // Polls up to IvecNotifyErrorTryCount times, but the i == 2 check below stops
                // after the third pass. At most three reads happen, with IvecRetryWaitTime between
                // them. A failed read simply moves on to the next attempt.
                for (int i = 0; i < CoreConstants.IvecNotifyErrorTryCount; i++)
                {
                    Dictionary<string, List<string>> readDataListWithIvecTag;

                    // ivecによる情報取得
                    if (GetPrintServiceStatus(targetTags, out readDataListWithIvecTag, ivecInfo))
                    {
                        isPrintStatusSuccess = true;

                        List<string> initialMode;
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInitialSetupMode, out initialMode);
                        List<string> currentCode;
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagCurrentSupportCode_Print, out currentCode);
                        List<string> pdrStr;
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPDR, out pdrStr);

                        // These overwrite the values from any earlier attempt, so the finally
                        // block reports the latest successful read.
                        curSupportCode = currentCode.FirstOrDefault();
                        pdr = pdrStr.FirstOrDefault();

                        // 初期設定が完了していないなら通知エラーではないと扱う。
                        if (IsCompleteInitSetup(initialMode.FirstOrDefault(), curSupportCode, isSkipNotifyError))
                        {
                            // A set skip flag, an initial setup mode of "0" or an empty current
                            // code all end here as no notify error, without any further attempt.
                            return false;
                        }

                        // 前回のサポートコードと現在のサポートコードを比較し、異なっているなら通知エラーと判定する。
                        if (previousSupportCode != curSupportCode)
                        {
                            // Reached only with a non-empty current code, since an empty one
                            // returns above. For example, previous "A" and current "B" gives true,
                            // and a null previous code with any non-empty current code also counts
                            // as changed. Equal codes fall through to another attempt.
                            return true;
                        }
                    }

                    // With IvecNotifyErrorTryCount at 3 the trace is read, sleep, read, sleep,
                    // read, break. A larger count still stops here after three reads, and a count
                    // below three ends the loop on its own after a trailing sleep.
                    if (i == 2)
                    {
                        break;
                    }
                    Thread.Sleep(CoreConstants.IvecRetryWaitTime);
                }
                // After the loop the support code never differed from the previous one, or no read
                // succeeded: either way no notify error was detected.
                return false;
            }
            finally
            {
                // 取得値保持
                if (isPrintStatusSuccess)
                {
                    // Runs on every exit, including the early returns and an exception. Entries
                    // are added only after a successful read, so callers get either both the
                    // support code and the PDR or an empty dictionary. The initial setup mode is
                    // read but not returned.
                    tagResultPairs.Add(CoreConstants.IvecTagCurrentSupportCode_Print, curSupportCode);
                    tagResultPairs.Add(CoreConstants.IvecTagPDR, pdr);
                }
                
            }
        }

        /// <summary>
        /// SmartGS接続終了に必要なivec情報を取得する。
        /// </summary>
        /// <param name="readDataListWithIvecTag">接続中SmartGSが使用する値情報</param>
        /// <returns>処理結果(true:成功, false:失敗)</returns>
        public virtual bool GetDeviceServiceBeforeSmartGS(out Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // Reads the setup and main status tags with the SmartGS-specific retry settings.
            // SmartGSService.IsSmartGSReceiveProcessSuccess is passed as the filter the handler
            // applies to the queried data.
            var targetTags = new List<string>() { CoreConstants.IvecTagPrinterSetup, CoreConstants.IvecTagMainStatus };
            var ivecInfo = GetIvecSettingInfoSGS();

            // ivecによる情報取得
            if (!GetDeviceServiceStatus(targetTags, out readDataListWithIvecTag, ivecInfo, SmartGSService.IsSmartGSReceiveProcessSuccess))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PDR情報を取得する。
        /// </summary>
        /// <returns>PDR情報を取得する</returns>
        public virtual string GetPDR()
        {
            var targetTags = new List<string>() { CoreConstants.IvecTagPDR };
            var ivecInfo = GetIvecSettingInfo();

            // Stays null when the read fails. Otherwise the first PDR value is returned, which is
            // itself null if the handler gave an empty list.
            string pdrStr = null;

            // ivecによる情報取得
            if (GetPrintServiceStatus(targetTags, out Dictionary<string, List<string>> readDataListWithIvecTag, ivecInfo))
            {
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPDR, out List<string> targetList);

                pdrStr = targetList.FirstOrDefault();
            }

            return pdrStr;
        }

        /// <summary>
        /// ROM自動更新の設定が必要かどうかを取得する
        /// </summary>
        /// <returns>Null:判定不能, true:ROMの自動更新ON設定が必要, false:ROMの自動更新ON設定が不要 </returns>
        public bool? IsNeedSettingAutoRomUpdate()
        {
            var result = new Dictionary<string, string>();
            // The dictionary above is replaced by the out argument. The result is true only for
            // the not-set value, false for ON or OFF, and null for a failed read, a missing tag or
            // any other value.
            if (GetDeviceServiceAutoRomUpdate(out result))
            {
                if (result.TryGetValue(CoreConstants.IvecTagAutoPrinterRomUpdate, out string autoRomUpdateState))
                {
                    if (autoRomUpdateState == CoreConstants.IvecTagParam_AutoRomUpdate_NotSet)
                    {
                        // ROM自動更新機能の値が未設定の場合は設定需要あり
                        return true;
                    }
                    else if (autoRomUpdateState == CoreConstants.IvecTagParam_AutoRomUpdate_ON)
                    {
                        // ROM自動更新機能がONになっている場合は設定の必要なし
                        return false;
                    }
                    else if (autoRomUpdateState == CoreConstants.IvecTagParam_AutoRomUpdate_OFF)
                    {
                        // ROM自動更新機能がOFFになっている場合は設定の必要なし
                        return false;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// ROM自動更新の設定をDeviceにセットする。
        /// </summary>
        /// <param name="isEnable">ROM自動更新の設定値</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool SetConfigurationAutoRomUpdate(bool isEnable)
        {
            var ivecInfo = GetIvecSettingInfo();

            // true maps to the ON constant and false to OFF. The write uses the
            // IvecTagParamAutoPrinterRomUpdate tag name, not the IvecTagAutoPrinterRomUpdate tag
            // that IsNeedSettingAutoRomUpdate reads.
            string param = isEnable ? CoreConstants.IvecTagParam_AutoRomUpdate_ON : CoreConstants.IvecTagParam_AutoRomUpdate_OFF;

            // ivecによる設定
            if (SetDeviceConfiguration(CoreConstants.IvecTagParamAutoPrinterRomUpdate, param, ivecInfo))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 端末対応状況情報を取得する。
        /// </summary>
        /// <param name="tagResultPairs">結果</param>
        /// <returns>処理結果(true:成功, false:失敗)</returns>
        public bool GetDeviceServiceCapability(out Dictionary<string, bool> tagResultPairs)
        {
            // Asks the printer about three tags. The handler fills the out dictionary with one
            // flag per tag, and its success value is passed through unchanged.
            var targetTags = new List<string>() { CoreConstants.IvecTagPrinterSetup, CoreConstants.IvecTagAutoPrinterRomUpdate, CoreConstants.IvecTagSubscriptionState };
            var ivecInfo = GetIvecSettingInfo();

            // ivecによる情報取得
            if (!GetDeviceCapability(targetTags, out tagResultPairs, ivecInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ActivateProcessの実行要否を取得する
        /// </summary>
        /// <returns>Null:判定不能, true:Activate処理が必要, false:Activate処理が不要 </returns>
        public bool? IsNeedSubScriptionActivate()
        {
            var result = new Dictionary<string, string>();

            if (GetDeviceServiceSubScriptionState(out result))
            {
                var subscriptionState = string.Empty;

                // The null-conditional guard makes a null dictionary count as a miss. Inactive
                // yields true and Active yields false; any other value, a missing tag or a failed
                // read yields null.
                if (result?.TryGetValue(CoreConstants.IvecTagSubscriptionState, out subscriptionState) == true)
                {
                    if (subscriptionState == CoreConstants.IvecTagParam_SubScription_Inactive)
                    {
                        return true;
                    }
                    else if (subscriptionState == CoreConstants.IvecTagParam_SubScription_Active)
                    {
                        return false;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ROM自動更新状態(auto_printer_rom_update)を取得する
        /// </summary>
        /// <param name="tagResultPairs">取得結果の保存先</param>
        /// <returns>true:取得処理成功,false:失敗した</returns>
        private bool GetDeviceServiceAutoRomUpdate(out Dictionary<string, string> tagResultPairs)
        {
            // Empty on every failure path. On success it holds exactly one entry, whose value is
            // the first item read, or null if the list was empty.
            tagResultPairs = new Dictionary<string, string>();
            string state = null;
            var targetTags = new List<string>() { CoreConstants.IvecTagAutoPrinterRomUpdate };
            // The ROM update state is read through the configuration query, whereas the
            // subscription state below comes from the device status query.
            var ivecInfo = GetIvecSettingInfo();

            // ivecによるROM自動更新状態の取得
            if (GetDeviceConfiguration(targetTags, out Dictionary<string, List<string>> readDataListWithIvecTag, ivecInfo))
            {
                // 取得データの保存
                if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagAutoPrinterRomUpdate, out List<string> targetList))
                {
                    state = targetList.FirstOrDefault();
                    tagResultPairs.Add(CoreConstants.IvecTagAutoPrinterRomUpdate, state);
                    return true;
                }

                // The two trace messages tell a reply that lacks the tag apart from a failed
                // exchange; both return false.
                CrossModelHandler.TraceLog("GetDeviceServiceAutoRomUpdate: auto_printer_rom_update is not exist.");

                return false;
            }

            CrossModelHandler.TraceLog("GetDeviceServiceAutoRomUpdate: Failed Ivec Communication.");

            return false;
        }

        /// <summary>
        /// デバイスのサブスクリプション情報（E2B_USER_ACTIVATE）を取得する
        /// </summary>
        /// <param name="tagResultPairs">取得結果の保存先</param>
        /// <returns>true:取得処理成功,false:失敗した</returns>
        private bool GetDeviceServiceSubScriptionState(out Dictionary<string, string> tagResultPairs)
        {
            // Same contract as the ROM update read: empty on failure, and exactly one entry for
            // the subscription tag on success.
            tagResultPairs = new Dictionary<string, string>();
            string state = null;
            var targetTags = new List<string> { CoreConstants.IvecTagSubscriptionState };

            // ivecによるサブスクリプション状態の取得
            var ivecInfo = GetIvecSettingInfo();

            if (GetDeviceServiceStatus(targetTags, out Dictionary<string, List<string>> readDataListWithIvecTag, ivecInfo))
            {
                // 取得データの保存
                if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagSubscriptionState, out List<string> targetList))
                {
                    state = targetList?.FirstOrDefault();
                    tagResultPairs.Add(CoreConstants.IvecTagSubscriptionState, state);
                    return true;
                }

                CrossModelHandler.TraceLog("GetDeviceServiceSubScriptionState: targetParam is not exist.");

                return false;
            }

            CrossModelHandler.TraceLog("GetDeviceServiceSubScriptionState: Failed Ivec Communication.");

            return false;
        }

        #region GetDeviceServiceCapability()から呼ばれるメソッド

        /// <summary>
        /// プリンタの対応情報を取得する
        /// </summary>
        /// <param name="ivecTagList">IVEC通信の対象Tagリスト</param>
        /// <param name="readDataListWithIvecTag">取得データ(Key:IVECタグ,Value:対応可否)</param>
        /// <param name="ivecSettingInfo">IVEC通信の設定値情報</param>
        /// <returns>ture:取得成功, false:取得失敗</returns>
        private bool GetDeviceCapability(List<string> ivecTagList, out Dictionary<string, bool> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo)
        {
            // A new handler is built for each call, so the settings object passed in applies only
            // to this exchange.
            return GetIvecHandler(ivecSettingInfo).GetDeviceServiceCapability(ivecTagList, out readDataListWithIvecTag);
        }

        #endregion GetDeviceServiceCapability()から呼ばれるメソッド

        #region GetDeviceServiceAutoRomUpdate()から呼ばれるメソッド

        /// <summary>
        /// ivecによるプリンタの設定値を取得する
        /// </summary>
        /// <param name="ivecTagList">IVEC通信の対象Tagリスト</param>
        /// <param name="readDataListWithIvecTag">取得データ(Key:IVECタグ,Value:取得値(失敗時は空文字))</param>
        /// <param name="ivecSettingInfo">IVEC通信の設定値情報</param>
        /// <param name="filter">クエリデータに対するフィルタ条件(不要な場合はnullを渡す)</param>
        /// <returns>ture:取得成功, false:取得失敗</returns>
        private bool GetDeviceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            // filter defaults to null, and no caller in this class passes one.
            return GetIvecHandler(ivecSettingInfo).GetDeviceServiceConfiguration(ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <summary>
        /// Ivecによるプリンタの設定値をセットする
        /// </summary>
        /// <param name="tagName">タグ名</param>
        /// <param name="param">Ivecタグに設定したいパラメータ</param>
        /// <param name="ivecSettingInfo">ivecで使用する情報</param>
        /// <returns>成否(true:成功、false:失敗)</returns>
        private bool SetDeviceConfiguration(string tagName, string param, IIvecSettingInfo ivecSettingInfo)
        {
            // Writes a single tag value and returns the handler's success flag as is.
            return GetIvecHandler(ivecSettingInfo).SetDeviceServiceConfiguration(tagName, param);
        }

        #endregion GetDeviceServiceAutoRomUpdate()から呼ばれるメソッド

        #region GetDeviceServiceBeforeSmartGS(),GetPDR(),IsNotifyDeviceError()から呼ばれるメソッド

        /// <summary>
        /// ivecによるプリンタの情報を取得する
        /// </summary>
        /// <param name="ivecTagList">IVEC通信の対象Tagリスト</param>
        /// <param name="readDataListWithIvecTag">取得データ(Key:IVECタグ,Value:取得値(失敗時は空文字))</param>
        /// <param name="ivecSettingInfo">IVEC通信の設定値情報</param>
        /// <param name="filter">クエリデータに対するフィルタ条件(不要な場合はnullを渡す)</param>
        /// <returns>ture:取得成功, false:取得失敗</returns>
        private bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            // The handler's out argument replaces this dictionary, so the caller sees whatever the
            // handler assigns.
            readDataListWithIvecTag = new Dictionary<string, List<string>>();
            return GetIvecHandler(ivecSettingInfo).GetDeviceServiceStatus(ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <summary>
        /// ivecによるプリンタの情報を取得する
        /// </summary>
        /// <param name="ivecTagList">IVEC通信の対象Tagリスト</param>
        /// <param name="readDataListWithIvecTag">取得データ(Key:IVECタグ,Value:取得値(失敗時は空文字))</param>
        /// <param name="ivecSettingInfo">IVEC通信の設定値情報</param>
        /// <param name="filter">クエリデータに対するフィルタ条件(不要な場合はnullを渡す)</param>
        /// <returns>ture:取得成功, false:取得失敗</returns>
        private bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            readDataListWithIvecTag = new Dictionary<string, List<string>>();
            // Same shape as GetDeviceServiceStatus but uses the handler's print-service query,
            // which IsNotifyDeviceError and GetPDR rely on.
            return GetIvecHandler(ivecSettingInfo).GetPrintServiceStatus(ivecTagList, out readDataListWithIvecTag, filter);
        }

        #endregion GetDeviceServiceBeforeSmartGS(),GetPDR(),IsNotifyDeviceError()から呼ばれるメソッド

        #region IsNotifyDeviceError()から呼ばれるメソッド

        /// <summary>
        /// 初期設定が完了しているかどうかを判定する
        /// </summary>
        /// <param name="initialSetupMode">初期設定状態</param>
        /// <param name="currentSupportCode">現在のサポートコード</param>
        /// <param name="isSkipNotifyError">通知系エラーを無視するかどうか</param>
        /// <returns>true:初期設定が完了していない(または通知系エラーを無視する), false:初期設定が完了している</returns>
        private bool IsCompleteInitSetup(string initialSetupMode, string currentSupportCode, bool isSkipNotifyError)
        {
            // 初期設定が完了しているかの判定
            // 通知系エラーを無視するかどうかが有効になっていたら常にtrueを返す。
            if (isSkipNotifyError)
            {
                // Whatever the name suggests, true here means the caller should not report a
                // notify error. The skip flag wins before either value is examined.
                return true;
            }

            // 初期設定状態が完了していないなら初期設定が完了していないという判定をする
            if (initialSetupMode == "0")
            {
                // The mode is compared as the literal string "0"; null or any other value passes
                // this check.
                return true;
            }

            // 現在のサポートコードが空の場合は初期設定が完了していないという判定をする。
            if (string.IsNullOrEmpty(currentSupportCode))
            {
                // Null and empty both count as no code. For example, mode "1" with code "" still
                // returns true.
                return true;
            }

            // Only a set-up printer with a non-empty code reaches false, which lets the caller go
            // on to compare support codes.
            return false;
        }

        #endregion IsNotifyDeviceError()から呼ばれるメソッド

        #region private methods

        /// <summary>
        /// Ivec通信に必要な情報作成メソッド
        /// </summary>
        /// <returns>Ivec通信に必要な情報</returns>
        private static IIvecSettingInfo GetIvecSettingInfo()
        {
            // Builds a fresh settings object on each call. PU2 and PU3 each get their own
            // no-content timeout but share IvecTryCount and IvecRetryWaitTime.
            var prpu2CommInfo = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT,
                PuConnectionTryCount = CoreConstants.IvecTryCount,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTime
            };

            var prpu3CommInfo = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT,
                PuConnectionTryCount = CoreConstants.IvecTryCount,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTime
            };

            return new IvecSettingInfo
            {
                PU2IvecSettingInfo = prpu2CommInfo,
                PU3IvecSettingInfo = prpu3CommInfo
            };
        }

        /// <summary>
        /// Ivecの再送カウント情報作成メソッド (SmartGS専用)
        /// </summary>
        /// <returns>Ivecの再送カウント情報 (SmartGS専用)</returns>
        private static IIvecSettingInfo GetIvecSettingInfoSGS()
        {
            // The SmartGS variant has its own timeouts and separate try counts for PU2 and PU3,
            // with one shared retry wait time.
            var pu2 = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU2SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };

            var pu3 = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU3SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };

            return new IvecSettingInfo
            {
                PU2IvecSettingInfo = pu2,
                PU3IvecSettingInfo = pu3
            };
        }

        /// <summary>
        /// Ivec通信Handler作成メソッド
        /// </summary>
        /// <returns>Ivec通信Handler</returns>
        private IIvecHandler GetIvecHandler(IIvecSettingInfo ivecSettingInfo)
        {
            // The printer's runtime type chooses the transport: a USB printer gets a PU3-backed
            // handler addressed by its port name.
            if (this.TargetPrinter is IUsbPrinter usbPrinter)
            {
                return new IvecHandler<ICnmpu3Wrapper>(cnclxmlWapper, cnmpu3wapper, new List<string> { usbPrinter?.PortName }, ivecSettingInfo);
            }
            else if (this.TargetPrinter is IInfraPrinter infraPrinter)
            {
                // An infrastructure printer gets a PU2-backed handler addressed by its IP address
                // string.
                return new IvecHandler<ICnmpu2Wrapper>(cnclxmlWapper, cnmpu2wapper, new List<string> { infraPrinter?.IPAddressStr }, ivecSettingInfo);
            }
            else
            {
                // Thrown when TargetPrinter is null or of any other kind, so every public query
                // needs TargetPrinter set first.
                throw new InvalidOperationException(nameof(TargetPrinter));
            }
        }

        #endregion private methods
    }
}
