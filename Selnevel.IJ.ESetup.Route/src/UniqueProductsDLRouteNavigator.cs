/*
 * Routes only AutoNavigateCommand and returns null for any other command. It reads two process
 * results in turn. StartupProcess must report Success before PreAutoNavigateProcess chooses
 * between the PDL selection and driver installation screens. Otherwise the route goes to the
 * canceling screen.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    public class UniqueProductsDLRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            var viewCommand = ActivityHistory.LastCommandAsClone;
            var currentProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            var preProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");

            if (viewCommand.CommandName == "AutoNavigateCommand")
            {
                var result = currentProcess?.ProcessResult;

                // A missing StartupProcess entry, a result that is not a ViewProcessResult, or any
                // value other than Success goes to UniqueProductsDLCancelingViewModel.
                if (result is ViewProcessResult viewProcessResult && viewProcessResult == ViewProcessResult.Success)
                {
                    result = preProcess?.ProcessResult;

                    // Only a boxed true leads to SelectPdlViewModel; false, a non-bool value or a
                    // missing PreAutoNavigateProcess entry gives DriverInstallViewModel.
                    if (result is bool isAlreadyInstalledPplaser && isAlreadyInstalledPplaser)
                    {
                        return "SelectPdlViewModel";
                    }

                    return "DriverInstallViewModel";
                }
                
                return "UniqueProductsDLCancelingViewModel";
            }

            return null;
        }
    }
}
