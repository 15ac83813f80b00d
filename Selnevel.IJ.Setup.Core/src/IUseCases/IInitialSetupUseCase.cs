namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// This interface provides system setup feature.
    /// </summary>
    public interface IInitialSetupUseCase : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the 'scenesData' information.
        /// </summary>
        IScenesData ScenesDataInfo
        {
            // Returns the scenes data used for SmartGS.
            get;
            // Replaces the scenes data.
            set;
        }

        /// <summary>
        /// Gets the smart GS status information.
        /// </summary>
        ObservableCollection<IParamSmartGsStatus> SmartGsStatusInfo { get; }

        /// <summary>
        /// Gets and Sets the ink color data information list.
        /// </summary>
        List<IInkColorData> InkColorDataInfo { get; set; }

        /// <summary>
        /// Gets and Sets the ink status data information list.
        /// </summary>
        List<IInkStatusData> InkStatusDataInfo { get; set; }

        /// <summary>
        /// Gets the target printer information.
        /// </summary>
        IPrinter TargetPrinter { get; }

        /// <summary>
        /// This method initializes the UseCaseObject.
        /// </summary>
        /// <param name="dLSrcDstMakeHandler">Using the method of making paths.</param>
        /// <param name="getApplicationUniqueInfoHandler">Using the method of obtaining product-specific information.</param>
        void Initialize(
            IDLSrcDstMakeHandler dLSrcDstMakeHandler,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        /// <summary>
        /// Executes the smart GS download process in an asynchronous manner.
        /// </summary>
        /// <param name="langID">Language ID to be followed.</param>
        /// <returns>Result.</returns>
        DownloadSetupResult ExecuteSmartGSDLProcess(string langID);

        /// <summary>
        /// Send the start notification to the printer system for 'SmartGS'.
        /// </summary>
        /// <returns>Whether Smart gs is successfully started.</returns>
        bool StartSmartGS();

        /// <summary>
        /// Send the stop notification to the printer system for 'SmartGS'.
        /// </summary>
        void StopSmartGS();

        /// <summary>
        /// Sends a property string to the printer for the given status and support code.
        /// </summary>
        void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString);

        /// <summary>
        /// Passes a button press, with its data, to the printer.
        /// </summary>
        void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData);

        /// <summary>
        /// This method check whether to SmartGS.
        /// </summary>
        /// <returns>The result of whether to doSmartGS.</returns>
        bool IsDoSmartGS();

        /// <summary>
        /// This method check whether need Notify Problem.
        /// </summary>
        /// <param name="isSkipNotifyError">Whether to ignore Printer error notifications or not.</param>
        /// <returns>Result of whether need Notify SmartGS.</returns>
        bool IsNotifyDeviceError(bool isSkipNotifyError);

        /// <summary>
        /// Get the support code from printer if available.
        /// </summary>
        /// <returns>Support code.</returns>
        string GetCurrentSupportCode();

        /// <summary>
        /// Get the serial Number from printer if available.
        /// </summary>
        /// <returns>Serial Number.</returns>
        string GetPDR();

        /// <summary>
        /// Null means it could not be determined whether subscription activation is needed.
        /// </summary>
        bool? IsNeedSubScriptionActivate();
        /// <summary>
        /// Null means it could not be determined whether automatic firmware update setting is
        /// needed.
        /// </summary>
        bool? IsNeedSettingAutoRomUpdate();

        /// <summary>
        /// Turns automatic firmware update on or off on the printer.
        /// </summary>
        void SetAutoRomUpdate(bool isEnable);

        /// <summary>
        /// This method gets the supplementary function from the Printer.
        /// </summary>
        /// <returns>Execution Result.</returns>
        bool GetDeviceServiceCapability();

        /// <summary>
        /// Opens the web manual at url.
        /// </summary>
        void OpenWebManual(string url);
    }
}
