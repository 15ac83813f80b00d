/*
 * Runs a blocking polling loop against one printer and turns its reported status into a scene from
 * the loaded contents XML, published through ScenesDataInfo with property-change notification.
 * StartSmartGS loops on ConnectPrinterStatus until StopSmartGS runs or UpdateInfo finds no
 * main-status tag. Each pass either sends the pending reply held in paramSendToPrinter (when
 * isSendData is set) or reads a fixed set of ivec tags, validates them with
 * IsSmartGSReceiveProcessSuccess and parses them with ParseSmartGSStatus. SendProperty,
 * ButtonClick and UpdateInfo's automatic replies all share paramSendToPrinter and isSendData.
 * SmartGSTargetPrinter must be set to a USB or infra printer before polling starts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using System.Threading;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// the class of the object which controls SmartGS.
    /// </summary>
    public class SmartGSService : ServiceBase, ISmartGSService, INotifyPropertyChanged
    {
        #region private field

        /// <summary>
        /// IDll CnmpuWrapper.
        /// </summary>
        private readonly ICnmpu3Wrapper cnmpu3wapper;

        /// <summary>
        /// IDll CnmpuWrapper for infra.
        /// </summary>
        private readonly ICnmpu2Wrapper cnmpu2wapper;

        /// <summary>
        /// IDll CnclxmlWrapper
        /// </summary>
        private readonly ICnclxmlWrapper cnclxmlWapper;

        /// <summary>
        /// error scenesData
        /// </summary>
        private IScenesData errorScenesData;

        /// <summary>
        /// flag for wheather send data to printer or not
        /// </summary>
        private volatile bool isSendData;

        /// <summary>
        /// flag for wheather SmartGS is executing or not
        /// </summary>
        private bool isSmartGSExecuting;

        /// <summary>
        /// Param Send To Printer.
        /// </summary>
        private readonly IParamSmartGsAction paramSendToPrinter = new ParamSmartGsAction();

        /// <summary>
        /// The printer status in the last polling.
        /// </summary>
        private string beforePrinterStatus = string.Empty;

        /// <summary>
        /// ScenesData.
        /// </summary>
        private IScenesData scenesData = new ScenesData(string.Empty, new List<IViewData>());
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartGSService"/>class.
        /// </summary>
        /// <param name="dllWrapperList">The dllWrapper list.</param>
        public SmartGSService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // Initialize CnmpuWrapper.
            this.cnmpu2wapper = LoggerFactory.CreateAutoLogger<ICnmpu2Wrapper>(
                dllWrapperList.FirstOrDefault(
                    d => d is ICnmpu2Wrapper) as ICnmpu2Wrapper);
            // Initialize CnmpuWrapper.
            this.cnmpu3wapper = LoggerFactory.CreateAutoLogger<ICnmpu3Wrapper>(
                dllWrapperList.FirstOrDefault(
                    d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
            // Initialize CnclxmlWrapper.
            this.cnclxmlWapper = LoggerFactory.CreateAutoLogger<ICnclxmlWrapper>(
                dllWrapperList.FirstOrDefault(
                        d => d is ICnclxmlWrapper) as ICnclxmlWrapper);
        }
        #endregion Constructor

        #region event
        /// <summary>
        /// The eventhandler of changing property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the target printer.
        /// </summary>
        /// <value>
        /// The target printer.
        /// </value>
        public IPrinter SmartGSTargetPrinter { get; set; }

        /// <summary>
        /// Gets or sets the SmartGS data information.
        /// </summary>
        /// <value>
        /// SmartGS data information.
        /// </value>
        public ISmartGSContentsXMLInfo ContentsXMLInfo { get; set; }

        /// <summary>
        /// Gets or sets the scenesDataInfo 
        /// </summary>
        public IScenesData ScenesDataInfo
        {
            get
            {
                return this.scenesData;
            }

            set
            {
                // A null scene is how ConnectPrinterStatus marks a failed read or send; UpdateInfo
                // treats a null scene as a reason to refresh even when the printer data has not
                // changed.
                BindingHelper.SetProperty(ref this.scenesData, value, this.PropertyChanged, this, "ScenesDataInfo");
            }
        }

        /// <summary>
        /// Gets the params informations which were received from printer.
        /// </summary>
        public ObservableCollection<IParamSmartGsStatus> ParamReciveFromPrinterInfoList { get; } = new ObservableCollection<IParamSmartGsStatus>
            {
                new ParamSmartGsStatus()
            };
        #endregion properties

        #region public methods

        /// <summary>
        /// Determines whether [is do smart gs] [the specified read data list with ivec tag].
        /// </summary>
        /// <param name="readDataListWithIvecTag">The read data list with ivec tag.</param>
        /// <returns>
        /// The value indicate do smart GS.
        /// </returns>
        public virtual bool IsDoSmartGS(Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // ParseSmartGSStatus calls TryGetValue on the dictionary directly, so a null
            // dictionary has to be rejected here first.
            if (readDataListWithIvecTag == null)
            {
                return false;
            }
            IParamSmartGsStatus status;
            // IsSmartGSSupport is set only when the printer-setup tag is present, and
            // IsInitialStatus only when the main-status tag is present; both tags must be there
            // for a true result.
            this.ParseSmartGSStatus(readDataListWithIvecTag, out status);
            if (status.IsInitialStatus && status.IsSmartGSSupport)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Start SmartGS.
        /// </summary>
        /// <returns>
        /// The value of success SmartGS.
        /// </returns>
        public bool StartSmartGS()
        {
            // The flag is set before the loop starts. StopSmartGS clears it, and so does
            // UpdateInfo when a poll returns no main-status tag.
            this.isSmartGSExecuting = true;

            // The scene named "error" is looked up once per start. UpdateInfo falls back to it
            // when an error status has no scene matching its support code. It stays null if
            // ContentsXMLInfo or StatusDetail is null.
            this.errorScenesData = this.ContentsXMLInfo?.StatusDetail?.Find(n => n.StatusName == "error");

            // This blocks the calling thread. Each pass sleeps 100 ms inside ConnectPrinterStatus,
            // so a stop request takes effect within about one pass.
            while (this.isSmartGSExecuting)
            {
                this.ConnectPrinterStatus();
            }

            // Returns true on every exit; failures during polling surface only as a null
            // ScenesDataInfo.
            return true;
        }

        /// <summary>
        /// Sends the key push action information of property page to the printer.
        /// </summary>
        /// <param name="printerStatusName">Key push action printer status name</param>
        /// <param name="currentSupportCode">Key push action ovec support code</param>
        /// <param name="sendPropertyString">Key push action send string.</param>
        public void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString)
        {
            // All three send fields are written before the volatile isSendData write. The polling
            // thread reads that flag first, so it sees the new values.
            this.paramSendToPrinter.PrinterStatusName = printerStatusName;
            this.paramSendToPrinter.CurrentSupportCode = currentSupportCode;
            this.paramSendToPrinter.SendParam = sendPropertyString;
            // The next polling pass sends this data instead of reading status.
            this.isSendData = true;
        }

        /// <summary>
        /// Buttons the click.
        /// </summary>
        /// <param name="pritnerStatusName">Name of the pritner status.</param>
        /// <param name="currentSupportCode">The current supportCode.</param>
        /// <param name="sendData">SendData.</param>
        public void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData)
        {
            // Unlike SendProperty, a null sendData leaves SendParam unchanged, so the previous
            // value is sent again. That value may come from an earlier call or an automatic reply.
            this.paramSendToPrinter.PrinterStatusName = pritnerStatusName;
            this.paramSendToPrinter.CurrentSupportCode = currentSupportCode;
            if (sendData != null)
            {
                this.paramSendToPrinter.SendParam = sendData;
            }

            // Picked up by the next ConnectPrinterStatus pass, which clears the flag and calls
            // SendPrinterStatus.
            this.isSendData = true;
        }

        /// <summary>
        /// Stop SmartGS.
        /// </summary>
        public void StopSmartGS()
        {
            // Only clears the flag. The current pass finishes, then the while loop in StartSmartGS
            // ends and it returns true.
            this.isSmartGSExecuting = false;
        }
        #endregion public methods

        #region internal method for Unit Test
        /// <summary>
        /// Determines whether [is smart gs receive process success] [the specified read data list with ivec tag].
        /// </summary>
        /// <param name="readDataListWithIvecTag">The read data list with ivec tag.</param>
        /// <returns>
        ///   <c>true</c> if [is smart gs receive process success] [the specified read data list with ivec tag]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsSmartGSReceiveProcessSuccess(Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // This is passed as the validation callback to GetDeviceServiceStatus, so replies that
            // fail it are treated as failed reads.
            if (readDataListWithIvecTag == null)
            {
                return false;
            }

            // The printer-setup tag is required. Without it the reply is not treated as a SmartGS
            // reply.
            if (!readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPrinterSetup, out var temp))
            {
                return false;
            }

            // Ink data is optional. When the ink tag is present, the color, status and order tags
            // must come with it.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInk, out List<string> ink))
            {
                if (!readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkColor, out List<string> inkColor)
                    || !readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkStatus, out List<string> inkStatus)
                    || !readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkOrder, out List<string> inkOrder))
                {
                    return false;
                }

                // The four ink lists must be the same length so ParseSmartGSStatus can pair them
                // by index. For example, 4 ink entries with 3 colors returns false.
                if (ink.Count != inkColor.Count || ink.Count != inkStatus.Count || ink.Count != inkOrder.Count)
                {
                    return false;
                }
            }

            // Reached when the printer-setup tag exists and there is either no ink tag or a
            // complete, equal-length set of ink lists.
            return true;
        }
        #endregion internal method

        #region protected method
        /// <summary>
        /// Gets the smart gs status.
        /// </summary>
        /// <param name="paramSGSStatus">The param smartGS status.</param>
        /// <returns>
        ///   <c>true</c> if [Succeeded in getting StatusInfo] [the specified param smart GS status]; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool GetSmartGSStatus(out IParamSmartGsStatus paramSGSStatus)
        {
            // The out value is assigned first so the caller gets a non-null, all-default status
            // even when the method returns false.
            paramSGSStatus = new ParamSmartGsStatus();
            // The retry settings are rebuilt on every call, and so is the handler below, so each
            // poll creates a new handler for the current target printer.
            IIvecSettingInfo ivecSettingInfo = this.GetIvecSettingInfo();
            IIvecHandler ivecHandler;
            // A USB printer is reached through the cnmpu3 wrapper by port name, and an infra
            // printer through the cnmpu2 wrapper by IP address string. Any other type, or a null
            // target, throws.
            IUsbPrinter usbPrinter = this.SmartGSTargetPrinter as IUsbPrinter;
            if (usbPrinter != null)
            {
                ivecHandler = new IvecHandler<ICnmpu3Wrapper>(this.cnclxmlWapper, this.cnmpu3wapper, new List<string> { usbPrinter?.PortName }, ivecSettingInfo);
            }
            else
            {
                IInfraPrinter infraPrinter = this.SmartGSTargetPrinter as IInfraPrinter;
                if (infraPrinter != null)
                {
                    ivecHandler = new IvecHandler<ICnmpu2Wrapper>(this.cnclxmlWapper, this.cnmpu2wapper, new List<string> { infraPrinter?.IPAddressStr }, ivecSettingInfo);
                }
                else
                {
                    // Thrown out of the polling loop, so StartSmartGS ends with this exception
                    // when no usable target printer is set.
                    throw new InvalidOperationException("SmartGSTargetPrinter");
                }
            }

            // These are exactly the tags that ParseSmartGSStatus looks up. A tag added here also
            // needs handling there to have any effect.
            var detailList = new List<string>
                                 {
                                     CoreConstants.IvecTagPrinterSetup,
                                     CoreConstants.IvecTagMainStatus,
                                     CoreConstants.IvecTagInk,
                                     CoreConstants.IvecTagInkColor,
                                     CoreConstants.IvecTagInkStatus,
                                     CoreConstants.IvecTagInkOrder,
                                     CoreConstants.IvecTagSupportParam, 
                                     CoreConstants.IvecTagCurrentSupportCode, 
                                     CoreConstants.IvecTagProcessingStatus, 
                                     CoreConstants.IvecTagProcessingTotal, 
                                     CoreConstants.IvecTagProcessingRemain, 
                                     CoreConstants.IvecTagProcessingUnit
                                 };
            Dictionary<string, List<string>> readDataListWithIvecTag;
            // The read fails if the device call fails or if IsSmartGSReceiveProcessSuccess rejects
            // the reply. In that case the out value stays the empty status created above.
            if (!ivecHandler.GetDeviceServiceStatus(detailList, out readDataListWithIvecTag, IsSmartGSReceiveProcessSuccess))
            {
                return false;
            }

            // Only a reply that passed validation is parsed, so the ink lists are guaranteed to
            // have matching lengths here.
            this.ParseSmartGSStatus(readDataListWithIvecTag, out paramSGSStatus);
            return true;
        }

        /// <summary>
        /// Sets the configuration.
        /// </summary>
        /// <returns>whether set configlation is sucessful or not.</returns>
        protected virtual bool SendPrinterStatus()
        {
            // Handler selection matches GetSmartGSStatus: USB uses port name with cnmpu3, infra
            // uses IP address with cnmpu2, and anything else throws.
            IIvecSettingInfo ivecSettingInfo = this.GetIvecSettingInfo();

            IIvecHandler ivecHandler;
            IUsbPrinter usbPrinter = this.SmartGSTargetPrinter as IUsbPrinter;
            if (usbPrinter != null)
            {
                ivecHandler = new IvecHandler<ICnmpu3Wrapper>(this.cnclxmlWapper, this.cnmpu3wapper, new List<string> { usbPrinter?.PortName }, ivecSettingInfo);
            }
            else
            {
                IInfraPrinter infraPrinter = this.SmartGSTargetPrinter as IInfraPrinter;
                if (infraPrinter != null)
                {
                    ivecHandler = new IvecHandler<ICnmpu2Wrapper>(this.cnclxmlWapper, this.cnmpu2wapper, new List<string> { infraPrinter?.IPAddressStr }, ivecSettingInfo);
                }
                else
                {
                    throw new InvalidOperationException("SmartGSTargetPrinter");
                }
            }

            // Sends whatever paramSendToPrinter holds at this moment. The three values may come
            // from different writers, because the automatic-reply path sets only the status name
            // and SendParam.
            return ivecHandler.SetConfigurationWithoutStartJob(
                this.paramSendToPrinter.PrinterStatusName,
                this.paramSendToPrinter.SendParam,
                this.paramSendToPrinter.CurrentSupportCode);
        }
        #endregion protected method

        #region private method

        /// <summary>
        /// Connects the printer status.
        /// </summary>
        private void ConnectPrinterStatus()
        {
            // Guards against a stop that arrives between the loop check in StartSmartGS and this
            // call.
            if (!this.isSmartGSExecuting)
            {
                return;
            }

            // A pending send takes priority over reading, so while sends keep being queued no
            // status is read.
            if (this.isSendData)
            {
                // The flag is cleared before sending. If SendProperty or ButtonClick runs during
                // the send, the flag is set again and the new data goes out on the next pass.
                this.isSendData = false;
                if (!this.SendPrinterStatus())
                {
                    // Clearing the scene makes the next successful read republish a scene, even if
                    // the printer data has not changed.
                    this.ScenesDataInfo = null;
                }
            }
            else
            {
                IParamSmartGsStatus paramSGSStatus;
                // A normal pass reads status through the ivec handler and, on success, lets
                // UpdateInfo decide whether the view needs to change.
                bool retBool = this.GetSmartGSStatus(out paramSGSStatus);
                if (retBool)
                {
                    this.UpdateInfo(paramSGSStatus);
                }
                else
                {
                    // The cleared scene forces UpdateInfo's refresh path on the next successful
                    // read, because DiffPrinterParam alone would see no change.
                    this.ScenesDataInfo = null;
                }
            }

            // Polling interval Minimum 0.1 seconds.
            Thread.Sleep(100);
        }

        /// <summary>
        /// Parses the smart gs status.
        /// </summary>
        /// <param name="readDataListWithIvecTag">The read data list with ivec tag.</param>
        /// <param name="getParamSGSStatus">The param smartGS status.</param>
        private void ParseSmartGSStatus(Dictionary<string, List<string>> readDataListWithIvecTag, out IParamSmartGsStatus getParamSGSStatus)
        {
            // The out value must be assigned on every path. The real result is built in a separate
            // object and assigned at the end.
            getParamSGSStatus = new ParamSmartGsStatus();
            IParamSmartGsStatus paramSGSStatus = new ParamSmartGsStatus();
            // Only the presence of this tag matters. Its values are ignored, and the variable is
            // reused for the processing-status check below.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPrinterSetup, out var printerSetupStatus))
            {
                paramSGSStatus.IsSmartGSSupport = true;
            }

            // PrinterStatus takes the first value, which is null when the tag's list is empty.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagMainStatus, out List<string> printerStatus))
            {
                paramSGSStatus.IsInitialStatus = true;
                paramSGSStatus.PrinterStatus = printerStatus.FirstOrDefault();
            }

            // The ink lists are paired by index, one InkInfoData per ink entry. For example, ink
            // [a, b] with order ["2", "1"] gives orders 2 and 1. A shorter companion list yields
            // null there, and Convert.ToInt32 turns a null string into 0.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInk, out List<string> ink))
            {
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkColor, out List<string> inkColor);
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkStatus, out List<string> inkStatus);
                readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInkOrder, out List<string> inkOrder);
                for (int i = 0; i < ink.Count; i++)
                {
                    IInkInfoData inkInfoData = new InkInfoData
                    {
                        InkColorName = inkColor.ElementAtOrDefault(i),
                        InkStatus = inkStatus.ElementAtOrDefault(i),
                        InkOrder = Convert.ToInt32(inkOrder.ElementAtOrDefault(i), CultureInfo.InvariantCulture)
                    };
                    paramSGSStatus.InkInfo.Add(inkInfoData);
                }
            }

            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagSupportParam, out List<string> supportParam))
            {
                // The first value is split on commas: "A,B" gives [A, B]. An empty string gives a
                // single empty entry, which the time auto-reply later treats as "no time
                // requested".
                string[] array = supportParam.FirstOrDefault()?.Split(
                        new[]
                            {
                                ',',
                            });

                if (array != null)
                {
                    foreach (string param in array)
                    {
                        paramSGSStatus.SupportParam.Add(param);
                    }
                }
            }

            // Used as the scene key when the printer reports "error", instead of the printer
            // status text.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagCurrentSupportCode, out List<string> currentSupportCode))
            {
                paramSGSStatus.CurrentSupportCode = currentSupportCode.FirstOrDefault();
            }

            // Like the printer-setup tag, this tag only sets a flag by its presence.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingStatus, out printerSetupStatus))
            {
                paramSGSStatus.IsProcessingStatus = true;
            }

            // Convert.ToInt32 with the invariant culture returns 0 for a missing first value and
            // throws FormatException for non-numeric text.
            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingTotal, out List<string> processingTotal))
            {
                paramSGSStatus.ProcessingTotal = Convert.ToInt32(processingTotal.FirstOrDefault(), CultureInfo.InvariantCulture);
            }

            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingRemain, out List<string> processingRamain))
            {
                paramSGSStatus.ProcessingRemain = Convert.ToInt32(processingRamain.FirstOrDefault(), CultureInfo.InvariantCulture);
            }

            if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagProcessingUnit, out List<string> processingUnit))
            {
                paramSGSStatus.ProcessingUnit = processingUnit.FirstOrDefault();
            }

            getParamSGSStatus = paramSGSStatus;
        }

        /// <summary>
        /// Updates the informations to upper application layer.
        /// </summary>
        /// <param name="paramSGSStatus">The SGS params.</param>
        private void UpdateInfo(IParamSmartGsStatus paramSGSStatus)
        {
            // The list always holds one entry, created with the property and replaced below, so
            // this is the status from the last change.
            IParamSmartGsStatus targetParamReciveFromPrinterInfo = this.ParamReciveFromPrinterInfoList.FirstOrDefault();

            // Unchanged data leaves the view as it is, except after a failure has cleared the
            // scene. In that case the scene is rebuilt even though the data is equal.
            if (DiffPrinterParam(targetParamReciveFromPrinterInfo, paramSGSStatus) || this.ScenesDataInfo == null)
            {
                // The list is replaced, not updated, so observers of the collection see a reset
                // followed by one new entry.
                this.ParamReciveFromPrinterInfoList.Clear();
                this.ParamReciveFromPrinterInfoList.Add(paramSGSStatus);
            }
            else
            {
                return;
            }

            targetParamReciveFromPrinterInfo = paramSGSStatus;

            // A reply without the main-status tag ends polling. StartSmartGS returns after this
            // pass.
            if (!targetParamReciveFromPrinterInfo.IsInitialStatus)
            {
                this.StopSmartGS();

                return;
            }

            // For an error, the scene is chosen by the current support code. For example, status
            // "error" with code X shows the StatusDetail entry named X, or the cached "error"
            // scene if there is none.
            if (targetParamReciveFromPrinterInfo.PrinterStatus.Equals("error", StringComparison.InvariantCulture))
            {
                IScenesData viewDataInfo = this.ContentsXMLInfo?.StatusDetail?.Find(n => n.StatusName.Equals(targetParamReciveFromPrinterInfo.CurrentSupportCode, StringComparison.InvariantCulture));
                if (viewDataInfo == null)
                {
                    this.ScenesDataInfo = this.errorScenesData;
                }
                else
                {
                    this.ScenesDataInfo = viewDataInfo;
                }
            }
            else if (!this.beforePrinterStatus.Equals(targetParamReciveFromPrinterInfo.PrinterStatus, StringComparison.InvariantCulture) || this.ScenesDataInfo == null)
            {
                IScenesData viewDataInfo = this.ContentsXMLInfo?.StatusDetail?.Find(n => n.StatusName.Equals(targetParamReciveFromPrinterInfo.PrinterStatus, StringComparison.InvariantCulture));
                if (viewDataInfo == null)
                {
                    // With no scene for this status, the method returns before updating
                    // beforePrinterStatus, so the status is still treated as new the next time the
                    // scene must be rebuilt.
                    return;
                }

                bool isAutoSenddata = false;
                // Automatic replies are considered only for entries with a single scene. For other
                // entries the scene is just published.
                if (viewDataInfo.SceneCount == 1)
                {
                    if (viewDataInfo.DefaultScene?.IsAutoReplyWithActionCountry == true)
                    {
                        // On a match, IsAutoSendCountry has already put the printer's code into
                        // SendParam. The scene's flag is overwritten with the result, and because
                        // the scene object lives in ContentsXMLInfo, the change persists for later
                        // lookups.
                        isAutoSenddata = this.IsAutoSendCountry(targetParamReciveFromPrinterInfo);
                        viewDataInfo.DefaultScene.IsAutoReplyWithActionCountry = isAutoSenddata;
                        if (!isAutoSenddata)
                        {
                            // 仕向地情報を使用するが、端末に同様の仕向地情報が無い場合はメーカ指定の仕向地順で表示する。
                            List<string> smartGspParams = targetParamReciveFromPrinterInfo.SupportParam;
                            List<IListData> listData = new List<IListData>();

                            // The new list follows the printer's SupportParam order, and each
                            // param maps to the first list entry with an equal Param. Entries the
                            // printer does not support are dropped. For example, support [B, A]
                            // with list [A, B, C] gives [B, A].
                            for (int SmartGspParamIndex = 0; SmartGspParamIndex < smartGspParams.Count; SmartGspParamIndex++)
                            {
                                string smartGspParam = smartGspParams[SmartGspParamIndex];
                                for (int listDataIndex = 0; listDataIndex < viewDataInfo.DefaultScene.ListDataList.Count; listDataIndex++)
                                {
                                    if (viewDataInfo.DefaultScene.ListDataList[listDataIndex].Param == smartGspParam)
                                    {
                                        listData.Add(viewDataInfo.DefaultScene.ListDataList[listDataIndex]);
                                        break;
                                    }
                                }
                            }

                            // Replaces the list on the shared scene object, so the filtered order
                            // stays for the rest of the session.
                            viewDataInfo.DefaultScene.ListDataList = listData;
                        }
                    }
                    else if (viewDataInfo.DefaultScene?.IsAutoReplyWithActionLangage == true)
                    {
                        // Same as the country branch, but the match is based on the OS culture
                        // name through the language dictionary.
                        isAutoSenddata = this.IsAutoSendLangage(targetParamReciveFromPrinterInfo);
                        viewDataInfo.DefaultScene.IsAutoReplyWithActionLangage = isAutoSenddata;
                        if (!isAutoSenddata)
                        {
                            // 言語情報を送付するが、端末に同様の言語情報が無い場合はメーカ指定の言語順で表示する。
                            List<string> smartGspParams = targetParamReciveFromPrinterInfo.SupportParam;
                            List<IListData> listData = new List<IListData>();

                            // Filtering and ordering work as in the country branch: printer order,
                            // first matching entry, unsupported entries dropped.
                            for (int smartGspParamsIndex = 0; smartGspParamsIndex < smartGspParams.Count; smartGspParamsIndex++)
                            {
                                string smartGspParam = smartGspParams[smartGspParamsIndex];
                                for (int listDataIndex = 0; listDataIndex < viewDataInfo.DefaultScene.ListDataList.Count; listDataIndex++)
                                {
                                    if (viewDataInfo.DefaultScene.ListDataList[listDataIndex].Param == smartGspParam)
                                    {
                                        listData.Add(viewDataInfo.DefaultScene.ListDataList[listDataIndex]);
                                        break;
                                    }
                                }
                            }

                            viewDataInfo.DefaultScene.ListDataList = listData;
                        }
                    }
                    else if (viewDataInfo.DefaultScene?.IsAutoReplyWithActionTime == true)
                    {
                        // The time reply is always sent. It defaults to "0" and becomes the
                        // current local time only when the printer's first support param is
                        // non-empty.
                        isAutoSenddata = true;
                        this.paramSendToPrinter.SendParam = "0";
                        List<string> supportParam = targetParamReciveFromPrinterInfo?.SupportParam;
                        if (supportParam?.Count > 0 && !string.IsNullOrEmpty(supportParam.FirstOrDefault()))
                        {
                            // DateTime.Now gives local time, formatted with the invariant culture
                            // so digits and separators do not depend on the OS locale.
                            this.paramSendToPrinter.SendParam = DateTime.Now.ToString(CoreConstants.SmartGSTimeSettingFormatStr, CultureInfo.InvariantCulture);
                        }
                    }
                    else if (viewDataInfo.DefaultScene?.IsAutoReplyWithParam == true)
                    {
                        isAutoSenddata = true;
                        // The reply value comes directly from the scene definition, not from the
                        // printer.
                        this.paramSendToPrinter.SendParam = viewDataInfo.DefaultScene.AutoReplyParam;
                    }
                }

                if (isAutoSenddata)
                {
                    // Only the status name is set here, along with SendParam set above.
                    // CurrentSupportCode keeps whatever value was last stored.
                    this.paramSendToPrinter.PrinterStatusName = targetParamReciveFromPrinterInfo.PrinterStatus;
                    // The reply goes out on the next ConnectPrinterStatus pass, before any further
                    // status read.
                    this.isSendData = true;
                }

                // Published after any filtering above, so the view receives the already reordered
                // list.
                this.ScenesDataInfo = viewDataInfo;
            }

            // Runs for every changed status that reaches this point, including the error path and
            // the same-text path where the scene did not change.
            this.ScenesDataInfo?.ResetIndex();
            // Recorded on the error path too. For example, idle → error → idle ends with "error"
            // stored, so returning to idle selects the idle scene again.
            this.beforePrinterStatus = targetParamReciveFromPrinterInfo.PrinterStatus;
        }

        /// <summary>
        /// Diff the printer status information.
        /// </summary>
        /// <param name="beforeStatus">The printer status information.</param>
        /// <param name="afterStatus">The printer status information.</param>
        /// <returns>
        /// The value indicate whether printer is diffrence.
        /// </returns>
        private static bool DiffPrinterParam(IParamSmartGsStatus beforeStatus, IParamSmartGsStatus afterStatus)
        {
            // Each field is compared in turn, and the method returns true at the first difference.
            // A false result means the status counts as unchanged for UpdateInfo.
            if (beforeStatus.IsSmartGSSupport != afterStatus.IsSmartGSSupport)
            {
                return true;
            }

            if (beforeStatus.IsInitialStatus != afterStatus.IsInitialStatus)
            {
                return true;
            }

            if (beforeStatus.PrinterStatus != afterStatus.PrinterStatus)
            {
                return true;
            }

            // The ink lists are compared by position, so the same inks in a different order count
            // as a change.
            if (beforeStatus.InkInfo.Count != afterStatus.InkInfo.Count)
            {
                return true;
            }

            for (int i = 0; i < beforeStatus.InkInfo.Count; i++)
            {
                IInkInfoData inkData = beforeStatus.InkInfo[i];
                IInkInfoData inkDataAfter = afterStatus.InkInfo[i];

                if (inkData.InkColorName != inkDataAfter.InkColorName)
                {
                    return true;
                }

                if (inkData.InkOrder != inkDataAfter.InkOrder)
                {
                    return true;
                }

                if (inkData.InkStatus != inkDataAfter.InkStatus)
                {
                    return true;
                }
            }

            // Support params are compared in order too. [A, B] versus [B, A] returns true.
            if (beforeStatus.SupportParam.Count != afterStatus.SupportParam.Count)
            {
                return true;
            }

            for (int i = 0; i < beforeStatus.SupportParam.Count; i++)
            {
                if (beforeStatus.SupportParam[i] != afterStatus.SupportParam[i])
                {
                    return true;
                }
            }

            if (beforeStatus.CurrentSupportCode != afterStatus.CurrentSupportCode)
            {
                return true;
            }


            // The processing fields are checked last. A change in remaining count alone, say 5 to
            // 4, still makes UpdateInfo replace the stored status.
            if (beforeStatus.IsProcessingStatus != afterStatus.IsProcessingStatus)
            {
                return true;
            }

            if (beforeStatus.ProcessingTotal != afterStatus.ProcessingTotal)
            {
                return true;
            }

            if (beforeStatus.ProcessingRemain != afterStatus.ProcessingRemain)
            {
                return true;
            }

            if (beforeStatus.ProcessingUnit != afterStatus.ProcessingUnit)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether to send OS langage information to the printer.
        /// </summary>
        /// <param name="printerStatus">The printer information.</param>
        /// <returns>
        ///   <c>true</c> to send the OS langage, otherwise <c>false</c>.
        /// </returns>
        private bool IsAutoSendLangage(IParamSmartGsStatus printerStatus)
        {
            // OSの言語を取得する。
            string currentLangageCultureName = CultureInfo.CurrentCulture.Name;

            // The full culture name, such as "en-US", is the dictionary key. The dictionary value
            // is what gets sent to the printer.
            return this.IsAutoSendParamater(printerStatus, CoreDictionaries.SmartGSLanguage, currentLangageCultureName);
        }

        /// <summary>
        /// Determines whether to send OS country information to the printer.
        /// </summary>
        /// <param name="printerStatus">The printer information.</param>
        /// <returns>
        ///   <c>true</c> to send the OS country, otherwise <c>false</c>.
        /// </returns>
        private bool IsAutoSendCountry(IParamSmartGsStatus printerStatus)
        {

            // OSの国名を取得する。
            RegionInfo currentRegionInfo = new RegionInfo(CultureInfo.CurrentCulture.Name);

            // RegionInfo needs a specific culture name. With a neutral culture, or the invariant
            // culture's empty name, its constructor throws. The three-letter ISO region name is
            // the dictionary key.
            return this.IsAutoSendParamater(printerStatus, CoreDictionaries.SmartGSRegion, currentRegionInfo.ThreeLetterISORegionName);
        }

        /// <summary>
        /// Send the parameter to printer if the setting was supported.
        /// </summary>
        /// <param name="printerStatus">The printer status.</param>
        /// <param name="paramaterDictionary">The paramater dictionary.</param>
        /// <param name="osSettingParam">The os setting param to send.</param>
        /// <returns>
        ///   <c>true</c> to send the paramater, otherwise <c>false</c>.
        /// </returns>
        private bool IsAutoSendParamater(IParamSmartGsStatus printerStatus, IReadOnlyDictionary<string, string> paramaterDictionary, string osSettingParam)
        {
            // This is a two-step match: the OS value must be a key in the dictionary, and the
            // mapped code must be one the printer listed. For example, if key K maps to code C, C
            // must appear in SupportParam.
            if (paramaterDictionary.ContainsKey(osSettingParam) && printerStatus.SupportParam.Contains(paramaterDictionary[osSettingParam]))
            {

                // SendParam is written only on success. On failure it keeps its earlier value.
                this.paramSendToPrinter.SendParam = paramaterDictionary[osSettingParam];
                return true;
            }

            // A false result makes UpdateInfo clear the scene's auto-reply flag and filter its
            // list instead.
            return false;
        }

        /// <summary>
        /// Gets the ivec communication settings used for SmartGS.
        /// </summary>
        /// <returns>
        /// The ivec setting information.
        /// </returns>
        private IIvecSettingInfo GetIvecSettingInfo()
        {
            // Both connection types get their own timeout and try count but share one retry wait
            // time. Both are filled in each time, whichever printer type is the target.
            PrinterCommInfo pu2Info = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU2SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };

            PrinterCommInfo pu3Info = new PrinterCommInfo
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU3SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS
            };

            IvecSettingInfo usbPrinter = new IvecSettingInfo { PU2IvecSettingInfo = pu2Info, PU3IvecSettingInfo = pu3Info };

            // A new settings object is returned on each call, so no handler shares these settings
            // with another.
            return usbPrinter;
        }

        #endregion private method
    }
}
