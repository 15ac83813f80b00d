using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Xunit;

// The use cases share process-wide stores, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppModel.Tests
{
    /// <summary>
    /// The printer-information download (J18) turns the model's msetup steps into the interfaces
    /// the selection screen offers first; 1003 is wireless, 1004 wired and 1005 USB, ORDER1-3 the
    /// slot.
    /// </summary>
    public class InterfacePriorityTests
    {
        [Fact]
        public void NoSupportedInterfaceFails()
        {
            var useCase = CreateUseCaseForSteps(("1003", "NONE"), ("1004", "NONE"), ("1005", "NONE"), ("1006", "SUPPORT"));

            Assert.Equal(ViewProcessResult.Failure, useCase.SetIFSupportInfoOfTargetPrinter());
            Assert.Empty(useCase.TargetPrinter.SupportIFPriorityList);

            useCase.SetWifiIFSupportInfoOfTargetPrinter();
            Assert.Empty(useCase.TargetPrinter.SupportWifiPriorityList);
        }

        /// <summary>
        /// Stores the model's latest list with the given steps, as the download does, and a use
        /// case whose target is a printer of that model.
        /// </summary>
        private static ESetupConnectionUseCase CreateUseCaseForSteps(params (string Number, string Parameter)[] steps)
        {
            var latestXml = Path.GetTempFileName();
            File.WriteAllText(
                latestXml,
                "<cd_comp><msetup_info><step_list>"
                + string.Concat(steps.Select(s => $"<step step_num=\"{s.Number}\"><job_list>{s.Parameter}</job_list></step>"))
                + "</step_list></msetup_info></cd_comp>");
            StorageFactory.GetSharedInstance<ILatestXMLInfo>().RemoveAll();
            StorageFactory.GetSharedInstance<ILatestXMLInfo>().Add(new LatestXMLInfo(latestXml));
            File.Delete(latestXml);

            ESetupPrinter.ClearInnerPrinters();
            return new ESetupConnectionUseCase(null)
            {
                TargetPrinter = ESetupPrinter.CreateOrUpdate(new ESetupUluruPrinter("LX-7000 series", "LX7000SERIAL")),
            };
        }
    }
}
