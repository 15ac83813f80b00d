/*
 * Reads a printer's print-language and operation-panel settings over SNMP for initial setup. The
 * constructor takes the SNMP service from the injected service list and wraps it in a logger.
 * Initialize passes the printer address to that service, and each Get method then reads one fixed
 * OID through it.
 */
using Selnevel.EP.Setup.Core.IServices;
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using System.Collections.Generic;

namespace Selnevel.EP.Setup.UseCase.InitialSetup
{
    public class EPInitialSetupUseCase : UseCaseBase, IEPInitialSetupUseCase
    {
        #region OID
        private const string MIB_OID_canPrtInterpreterPlugAndPlayLang = "1.3.6.1.4.1.1602.1.4.73.1";
        private const string MIB_OID_canMFPOpUnitType = "1.3.6.1.4.1.1602.1.5.5.1.2.1.2.1";
        /// <summary>
        /// These two are columns of the standard Printer MIB interpreter table, which has one row
        /// per interpreter.
        /// </summary>
        private const string MIB_OID_prtInterpreterLangFamily = "1.3.6.1.2.1.43.15.1.1.2";
        private const string MIB_OID_prtInterpreterDescription = "1.3.6.1.2.1.43.15.1.1.5";
        #endregion

        private readonly IEPSnmpService snmpService = null;

        /// <summary>
        /// "Constructor"
        /// </summary>
        /// <param name="serviceList">service list</param>
        public EPInitialSetupUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            // The `as` cast yields null when the extracted service is not an IEPSnmpService, and
            // nothing here checks for that.
            this.snmpService = LoggerFactory.CreateAutoLogger<IEPSnmpService>
                                (this.ExtractService(typeof(IEPSnmpService)) as IEPSnmpService);
        }

        /// <summary>
        /// Init
        /// </summary>
        public bool Initialize(string printerIP, bool isIPv4Printer)
        {
            return this.snmpService.Initialize(printerIP, isIPv4Printer);
        }

        /// <summary>
        /// GetdefaultPdl
        /// </summary>
        public string GetDefaultPdl()
        {
            // This reads a single scalar value, whereas the list methods below read every value
            // under their OID.
            return this.snmpService.GetValue(MIB_OID_canPrtInterpreterPlugAndPlayLang);
        }

        public List<string> GetSupportDescriptionList()
        {
            return this.snmpService.GetValueList(MIB_OID_prtInterpreterDescription);
        }

        public List<string> GetSupportPdlList()
        {
            return this.snmpService.GetValueList(MIB_OID_prtInterpreterLangFamily);
        }

        public List<string> GetUnitTypeList()
        {
            return this.snmpService.GetValueList(MIB_OID_canMFPOpUnitType);
        }
    }
}
