/*
 * Provides the wizard screen for the TRL induction step. All of its behaviour comes from
 * InductionToTRLViewModelBase, and it only passes on its arguments and log path.
 */
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    public class InductionToTRLViewModel : InductionToTRLViewModelBase
  {
    public InductionToTRLViewModel(object[] objectArgs)
        : base(objectArgs, ViewModelLogInfo.GetSrcFilePathFromThisMethodInSrcPath(ViewModelLogInfo.GetThisMethod()))
    {

    }
  }
}
