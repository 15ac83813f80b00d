/*
 * Screen leading to TRL; all behaviour is inherited from InductionToTRLViewModelBase, and the
 * constructor only passes the arguments on.
 */
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class InductionToTRLViewModel : InductionToTRLViewModelBase
    {
        #region Constructors
        public InductionToTRLViewModel(object[] objectArgs) : base(objectArgs)
        {      
        }
        #endregion
    }
}
