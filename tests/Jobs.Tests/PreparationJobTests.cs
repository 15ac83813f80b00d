using System.IO;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The preparation jobs (J8-J14), from their first screen down to the stand-ins.
    /// </summary>
    public class PreparationJobTests
    {
        [Fact]
        public void WelcomeRegistersTheFirewallExceptionLoadsTheDevicesAndGoesToTheCommonDownload()
        {
            using (var job = new Job())
            {
                var welcome = job.Show<WelcomeViewModel>(typeof(WelcomeRouteNavigator), typeof(ESetupMyPreparationUseCase));

                welcome.InnerGotoNextCommand.Execute(null);

                Assert.Equal("CommonProductsDLViewModel", job.Window.LastNavigation);
                Assert.True(File.Exists(job.WorldPath("firewall.txt")));
                Assert.NotEmpty(File.ReadAllText(job.WorldPath("firewall.txt")));
                var devices = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().Single();
                Assert.NotEmpty(devices.Residences);
            }
        }
    }
}
