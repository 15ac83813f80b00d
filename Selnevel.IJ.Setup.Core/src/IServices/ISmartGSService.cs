namespace Selnevel.IJ.Setup.Core.IServices
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// This class provides the interface of SmartGSService.
    /// </summary>
    public interface ISmartGSService : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets target printer information for smart gs.
        /// </summary>
        IPrinter SmartGSTargetPrinter { get; set; }

        /// <summary>
        /// Gets or sets Contents XML information.
        /// </summary>
        ISmartGSContentsXMLInfo ContentsXMLInfo { get; set; }

        /// <summary>
        /// Gets or sets the information that matches the corresponding status.
        /// </summary>
        IScenesData ScenesDataInfo { get; set; }

        /// <summary>
        /// Status values received from the printer, for the UI to observe.
        /// </summary>
        ObservableCollection<IParamSmartGsStatus> ParamReciveFromPrinterInfoList { get; }

        /// <summary>
        /// This method execute the smart gritting software start up process.
        /// </summary>
        /// <returns>Whether Smart gs is successfully started.</returns>
        bool StartSmartGS();

        /// <summary>
        /// This method execute the smart gritting software stop process.
        /// </summary>
        void StopSmartGS();

        /// <summary>
        /// Sends a property string to the printer for the given status and support code.
        /// </summary>
        void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString);

        /// <summary>
        /// Passes a button press, with its data, to the printer for the given status and support
        /// code.
        /// </summary>
        void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData);

        /// <summary>
        /// Decides from the device-service data read before SmartGS whether SmartGS should run.
        /// </summary>
        bool IsDoSmartGS(Dictionary<string, List<string>> readDataListWithIvecTag);
    }
}
