/*
 * Queries a network printer through the wrapped initial setup use case and turns its answers into
 * a driver choice stored for later steps. Initialize resets the driver market to the product
 * market and connects the core to the last stored printer's address. GetDeviceInfo then asks for
 * supported print languages, interpreter descriptions, the default language and unit types, and
 * keeps the results in instance fields. CreateSelectDriverInfo finally writes those fields as the
 * single entry of the shared driver info store. The calls must come in that order, or the stored
 * entry carries the field defaults: no languages, the enum's default value and no fax.
 */
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// Initial setup use case
    /// </summary>
    public sealed class ESetupInitialSetupUseCase : AppUseCaseBase, IESetupInitialSetupUseCase
    {
        #region const defination

        /// <summary>
        /// BDL
        /// </summary>
        private const string PrtInterpreterLangFamily_BDL = "1";

        /// <summary>
        /// PCL5
        /// </summary>
        private const string PrtInterpreterLangFamily_PCL5 = "3";

        /// <summary>
        /// PCL6
        /// </summary>
        private const string PrtInterpreterLangFamily_PCL6 = "47";

        /// <summary>
        /// PS
        /// </summary>
        private const string PrtInterpreterLangFamily_PS = "6";

        /// <summary>
        /// CARPS2
        /// </summary>
        private const string PrtInterpreterDescription_CARPS2 = "CARPS2";

        /// <summary>
        /// LIPSLX
        /// </summary>
        private const string PrtInterpreterDescription_LIPSLX = "LIPSLX";

        /// <summary>
        /// UFRII
        /// </summary>
        private const string PrtInterpreterDescription_UFRII = "UFR II";

        /// <summary>
        /// UFRII LT
        /// </summary>
        private const string PrtInterpreterDescription_UFRIILT = "UFRII LT";

        /// <summary>
        /// PS
        /// </summary>
        private const string CanPrtInterpreterPlugAndPlayLang_PS = "6";

        /// <summary>
        /// PCL5
        /// </summary>
        private const string CanPrtInterpreterPlugAndPlayLang_PCL5 = "3";

        /// <summary>
        /// PCL6
        /// </summary>
        private const string CanPrtInterpreterPlugAndPlayLang_PCL6 = "47";

        /// <summary>
        /// FAX
        /// </summary>
        private const string CanPrtInterpreterPlugAndPlayLang_FAX = "10001";

        /// <summary>
        /// UFRIILT
        /// </summary>
        private const string CanPrtInterpreterPlugAndPlayLang_UFRIILT_CARPS2 = "10002";

        /// <summary>
        /// LIPSLX
        /// </summary>
        private const string CanPrtInterpreterPlugAndPlayLang_UFRII_LIPSLX = "10003";

        /// <summary>
        /// FAX
        /// </summary>
        private const string CanMFPOpUnitType_FAX = "3";

        /// <summary>
        /// jp market
        /// </summary>
        private const string DriverMarket_JP = "jp";

        /// <summary>
        /// ml market
        /// </summary>
        private const string DriverMarket_ML = "ml";

        #endregion

        /// <summary>
        /// Auto-logging wrapper set in the constructor; null when the given object does not
        /// implement the expected interface.
        /// </summary>
        private readonly IEPInitialSetupUseCase initialSetupUseCase;
        /// <summary>
        /// Filled only by GetDeviceInfo; it stays empty until then, so PdlTypeListCount reads zero
        /// before the query.
        /// </summary>
        private List<PdlType> pdlTypeList = new List<PdlType>();
        /// <summary>
        /// Like the list above, defaultPdl and isSupportFax are set only by GetDeviceInfo and keep
        /// their initial values until it succeeds.
        /// </summary>
        private PdlType defaultPdl;
        private bool isSupportFax = false;

        /// <summary>
        /// Initialize ESetup initial setup use case
        /// </summary>
        /// <param name="useCase">Use case</param>
        public ESetupInitialSetupUseCase(object useCase)
            : base(useCase)
        {
            if (UseCase is IEPInitialSetupUseCase iUseCase)
            {
                initialSetupUseCase = LoggerFactory.CreateAutoLogger<IEPInitialSetupUseCase>(iUseCase);
            }
        }

        /// <summary>
        /// Gets Support Emulation Count
        /// </summary>
        public int PdlTypeListCount
        {
            get
            {
                // Counts distinct result types, at most three (BDL, PCL, PS), not the raw values
                // the printer reported.
                return this.pdlTypeList.Count;
            }
        }

        /// <summary>
        /// Initialize Core
        /// </summary>
        /// <returns>Whether succeeded in initializing core</returns>
        public bool Initialize()
        {
            // Enabled driver market setting by product default market. because setting from regin.
            AppModelSettings.DriverMarket = AppModelSettings.Market;

            // singleton : printer
            IPrinter printer = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().LastOrDefault();

            // Printers that are not infrastructure printers need no core connection, so setup
            // continues as if it had succeeded.
            if (printer is IInfraPrinter)
            {
                IInfraPrinter printerInfra = printer as IInfraPrinter;

                // initialize core
                return initialSetupUseCase.Initialize(printerInfra.IPAddressStr, printerInfra.IsIPv4Printer);
            }

            return true;
        }

        /// <summary>
        /// Create select driver info
        /// </summary>
        /// <param name="isShowDialog">Determines whether to show dialog</param>
        public void CreateSelectDriverInfo(bool isShowDialog)
        {
            // Copies the query results; the language list becomes int values in the fixed order
            // BDL, PCL, PS built by GetSupportPdlList.
            EPSelectDriverInfo driverInfo = new(isShowDialog)
            {
                DefaultPdl = (int)this.defaultPdl,
                SelectedPdlList = this.pdlTypeList.Select(d => (int)d).ToList(),

                // add Fax : true, no fax : false
                IsSupportFAX = this.isSupportFax,
            };

            // add fax.
            driverInfo.IgnoredPdlList.Add((int)PdlType.PDL_FAX);

            // singleton : driver info
            var driverStorage = StorageFactory.GetSharedInstance<IESelectDriverInfo>();
            // Clearing first keeps exactly one entry, so a repeated call replaces the earlier
            // choice instead of adding a second one.
            driverStorage.RemoveAll();
            driverStorage.Add(driverInfo);
        }

        /// <summary>
        /// Query device info
        /// </summary>
        /// <returns>whether succeeded to query device info</returns>
        public bool GetDeviceInfo()
        {
            // singleton : printer
            IPrinter printer = StorageFactory.GetSharedInstance<IPrinter>().ListAllAsReadOnly().LastOrDefault();
            // Without an infrastructure printer there is nothing to query; the fields and the
            // driver market keep their previous values.
            if (printer is not IInfraPrinter)
            {
                return false;
            }

            // pdlTypeList
            this.pdlTypeList = this.GetSupportPdlList();

            // driver market
            AppModelSettings.DriverMarket = this.GetDriverMarket();

            // default pdl
            this.defaultPdl = this.GetDefaultPdl();

            // is support fax
            this.isSupportFax = this.IsSupportFAX();

            return true;
        }

        /// <summary>
        /// Get support pdl list from core
        /// </summary>
        /// <returns>pdl list</returns>
        private List<PdlType> GetSupportPdlList()
        {
            // Each result type appears at most once and in a fixed order, whatever the order of
            // the answer; e.g. 47, 3, 6 gives PCL then PS.
            List<PdlType> calculatedPdlTypeList = new List<PdlType>();
            List<string> infoPdlTypeList = this.initialSetupUseCase.GetSupportPdlList();

            // BDL
            if (infoPdlTypeList.Contains(PrtInterpreterLangFamily_BDL))
            {
                calculatedPdlTypeList.Add(PdlType.PDL_BDL);
            }

            // PCL5/6
            if (infoPdlTypeList.Contains(PrtInterpreterLangFamily_PCL5) || infoPdlTypeList.Contains(PrtInterpreterLangFamily_PCL6))
            {
                // Added only once, even when both PCL5 and PCL6 are reported. PDL_PCL5 stands for
                // the PCL family here; the driver setup replaces it with the package's variant.
                calculatedPdlTypeList.Add(PdlType.PDL_PCL5);
            }

            // PS
            if (infoPdlTypeList.Contains(PrtInterpreterLangFamily_PS))
            {
                calculatedPdlTypeList.Add(PdlType.PDL_PS3);
            }

            // An answer containing none of the three families gives an empty list.
            return calculatedPdlTypeList;
        }

        /// <summary>
        /// Get driver market
        /// </summary>
        /// <returns>driver market type</returns>
        private string GetDriverMarket()
        {
            List<string> descriptionList = this.initialSetupUseCase.GetSupportDescriptionList();
            // Starts from the current market, which Initialize set to the product market, and
            // keeps it when no listed description matches.
            string driverMarket = AppModelSettings.DriverMarket;

            // JP
            if (descriptionList.Contains(PrtInterpreterDescription_CARPS2) ||
                descriptionList.Contains(PrtInterpreterDescription_LIPSLX))
            {
                // The jp test runs first, so a printer reporting both CARPS2 and UFR II is treated
                // as jp.
                driverMarket = DriverMarket_JP;
            }

            // ML
            else if (descriptionList.Contains(PrtInterpreterDescription_UFRII) ||
                descriptionList.Contains(PrtInterpreterDescription_UFRIILT))
            {
                // ml is chosen only when neither jp description is present.
                driverMarket = DriverMarket_ML;
            }

            return driverMarket;
        }

        /// <summary>
        /// Get default pdl type
        /// </summary>
        /// <returns>Whether succeeded to get default pdl</returns>
        private PdlType GetDefaultPdl()
        {
            string defualtPdlInfo = this.initialSetupUseCase.GetDefaultPdl();
            // Any answer not listed below, an empty one included, leaves the enum's default value
            // as the default language.
            PdlType defaultPdlType = default(PdlType);
            switch (defualtPdlInfo)
            {
                // Server design spec 13.1.5.5
                case CanPrtInterpreterPlugAndPlayLang_PS:
                    defaultPdlType = PdlType.PDL_PS3;
                    break;

                // Server design spec 13.1.5.5
                case CanPrtInterpreterPlugAndPlayLang_PCL5:
                // PCL5 and PCL6 both select PCL, the same merge GetSupportPdlList applies to the
                // supported list.
                case CanPrtInterpreterPlugAndPlayLang_PCL6:
                    defaultPdlType = PdlType.PDL_PCL5;
                    break;

                // From LBP613I, this value is added to PDL command. If it is FAX machine, it is return 10001 as default PDL value.
                // Server design spec 13.1.5.5
                case CanPrtInterpreterPlugAndPlayLang_FAX:
                    // A fax value reported as the default keeps PdlType.PDL_FAX, which
                    // CreateSelectDriverInfo always also puts in the ignored list.
                    defaultPdlType = PdlType.PDL_FAX;
                    break;

                // From LBP613I, this value is added to PDL command. If it is LBP612C, it is returned 10002(UFRIILT_CARPS2) as default PDL value.
                // Server design spec 13.1.5.5
                case CanPrtInterpreterPlugAndPlayLang_UFRIILT_CARPS2:
                    // Both combined values, 10002 and 10003, select BDL, so either one leads to
                    // the same default.
                    defaultPdlType = PdlType.PDL_BDL;
                    break;

                // From LBP613I, this value is added to PDL command. If it is LBP612C, it is returned 10003(UFRII_LIPSLX) as default PDL value.
                // Server design spec 13.1.5.5
                case CanPrtInterpreterPlugAndPlayLang_UFRII_LIPSLX:
                    defaultPdlType = PdlType.PDL_BDL;
                    break;

                default:
                    break;
            }

            return defaultPdlType;
        }

        /// <summary>
        /// Check whether machine supports FAX
        /// </summary>
        /// <returns>Whether succeeded</returns>
        private bool IsSupportFAX()
        {
            // if fax is supported, unit type's number must be 3.
            if (this.initialSetupUseCase.GetUnitTypeList().Contains(CanMFPOpUnitType_FAX))
            {
                // Fax support depends only on unit type 3 being present, not on whether the
                // default language answer was the fax value.
                return true;
            }

            // Without unit type 3, CreateSelectDriverInfo stores IsSupportFAX as false.
            return false;
        }
    }
}
