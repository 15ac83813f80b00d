using Selnevel.EP.Setup.Service.Services;
using Selnevel.EP.Setup.UseCase.InitialSetup;
using Selnevel.IJ.Setup.Net.Cnwidcs;
using Selnevel.IJ.Setup.Net.Cnwidif;
using Xunit;

namespace Wrappers.Tests
{
    /// <summary>
    /// What the connection success screens read from a network printer (J22): its print languages,
    /// their descriptions, its default language and its operation-panel units, walked over SNMP
    /// through EPInitialSetupUseCase, EPSnmpService and the cnwidif and cnwidcs wrappers, from
    /// the PC's address, over the stand-in printer's MIB.
    /// </summary>
    public class PrinterSnmpTests
    {
        [Fact]
        public void TheWalksReadEachTableOfThePrinterUpToItsEnd()
        {
            using (new StandInWorld(
                "[adapter]\nindex = 2\ntype = wired\nconnected = 1\nipv4 = 192.0.2.5\n\n" +
                "[printer]\nmodel = LX-7000 series\nip = 192.0.2.30\ncommunity = selnevel_admin\n" +
                "snmp = 1.3.6.1.2.1.43.15.1.1.2.1.1 3\nsnmp = 1.3.6.1.2.1.43.15.1.1.2.1.2 47\n" +
                "snmp = 1.3.6.1.2.1.43.15.1.1.3.1.1 1\n" +
                "snmp = 1.3.6.1.2.1.43.15.1.1.5.1.1 \"UFR II\"\nsnmp = 1.3.6.1.2.1.43.15.1.1.5.1.2 PCL6\n" +
                "snmp = 1.3.6.1.4.1.1602.1.4.73.1.0 3\n"))
            {
                var useCase = new EPInitialSetupUseCase(new object[] { new EPSnmpService(new object[] { new CnwidifWrapper(), new CnwidcsWrapper() }) });

                Assert.True(useCase.Initialize("192.0.2.30", true));
                Assert.Equal(new[] { "3", "47" }, useCase.GetSupportPdlList());
                Assert.Equal(new[] { "UFR II", "PCL6" }, useCase.GetSupportDescriptionList());
                Assert.Equal("3", useCase.GetDefaultPdl());
                Assert.Empty(useCase.GetUnitTypeList());
            }
        }
    }
}
