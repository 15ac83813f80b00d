using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.AppModel.ESetupObjects;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The jobs every screen shares (J36-J38) and the start by the store app (J6): help links,
    /// popups and message boxes, exit, cancel and back to the top, and the JSON hand-off.
    /// </summary>
    public class CrossCuttingJobTests
    {
        /// <summary>The URLs the stand-in browser was asked to open (it starts without being waited for).</summary>
        private static string[] Browsed(Job job, int count = 1)
        {
            string log = job.WorldPath("browser.log");
            for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
            {
                Thread.Sleep(50);
            }

            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        private static JobDictionaries Urls(string key, params string[] cultureAndCode)
        {
            var codes = new Dictionary<string, string>();
            for (int i = 0; i < cultureAndCode.Length; i += 2)
            {
                codes.Add(cultureAndCode[i], cultureAndCode[i + 1]);
            }

            return new JobDictionaries { UrlDictionary = new Dictionary<string, Dictionary<string, string>> { { key, codes } } };
        }

        [Fact]
        public void TheInterfaceChoiceHelpOpensThePageItsSourceFileNamesForTheUICulture()
        {
            using (var job = new Job(dictionaries: Urls("SelectIFForCommonProductsViewModel", "en-US", "Mk4AOO4k", "ja-JP", "cpeKb3aS")))
            {
                var screen = job.Show<SelectIFForCommonProductsViewModel>(typeof(SelectIFForCommonProductsRouteNavigator), typeof(ESetupConnectionUseCase));

                screen.OpenWebManualCommand.Execute(null);

                Assert.Equal(new[] { "https://go.manual.example/?rid=cpeKb3aS" }, Browsed(job));
            }
        }

        [Fact]
        public void TheFinishHelpOpensTheDevicePortalOfThePrinterInTheUILanguage()
        {
            using (var job = new Job())
            {
                StorageFactory.GetSharedInstance<IESetupDeviceInfo>().Add(new ESetupDeviceInfo());
                var device = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().Single()
                    .Residences.First().DeviceList.Single(d => d.ModelName == "LX-7000 series");
                device.PortalSite = "https://portal.example/{0}/{1}";
                var connection = (ESetupConnectionUseCase)job.UseCaseFactory.GetAppUseCase(typeof(ESetupConnectionUseCase));
                connection.TargetPrinter = ESetupPrinter.CreateOrUpdate(new ESetupUluruPrinter("LX-7000 series", "LX7000SERIAL"));
                var finish = job.Show<FinishForNWViewModel>(typeof(FinishRouteNavigator), typeof(ESetupAddonPreparationUseCase), typeof(ESetupConnectionUseCase));

                finish.OpenWebManualCommand.Execute(null);

                Assert.Equal(new[] { "https://portal.example/LX-7000%20series/JP" }, Browsed(job));
            }
        }

        [Fact]
        public void AHelpKeyTheUrlTableLacksOpensTheDefaultPage()
        {
            using (var job = new Job(dictionaries: Urls("WebTRLWiredViewModel", "ja-JP", "WrdTRL01")))
            {
                var screen = job.Show<CheckPowerSupplyViewModel>(typeof(CheckPowerSupplyRouteNavigator), typeof(ESetupConnectionUseCase));

                screen.OpenWebManualCommand.Execute(null);

                Assert.Equal(new[] { "https://manual.example/" }, Browsed(job));
            }
        }
    }
}
