/*
 * Chooses one of four finish screens from the first two elements of the PreNextProcess result.
 * Element 0 (isUSBRL) picks a reboot variant when true, and element 1 (isSLN) picks the NW screen
 * over the USB one when true.
 */
using System;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class SetupCompleteRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            var nextProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreNextProcess");
            // A missing PreNextProcess entry throws when ProcessResult is read, and a result that
            // is not an object[] makes ElementAtOrDefault throw on the null array.
            var array = nextProcess.ProcessResult as object[];

            var isUSBRL = array.ElementAtOrDefault(0);
            var isSLN = array.ElementAtOrDefault(1);

            // Object.Equals matches only a boxed true, so a null, absent or non-bool element
            // counts as false, e.g. {true} gives FinishRebootPCForUSBViewModel.
            if (Object.Equals(isUSBRL, true))
            {
                if (!Object.Equals(isSLN, true))
                {
                    return "FinishRebootPCForUSBViewModel";
                }
                else
                {
                    return "FinishRebootPCForNWViewModel";
                }
            }

            if (!Object.Equals(isSLN, true))
            {
                return "FinishForUSBViewModel";
            }
            
            return "FinishForNWViewModel";
            
        }
    }
}
