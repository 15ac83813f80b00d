/*
 * Common base for the wizard's view models. It fixes the message box, popup and return types of
 * ViewModelBase, and its constructor overloads fill any unspecified back or exit button state with
 * PreviousEnable. Every overload chains to the first one, which alone calls the base.
 */
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESetupViewModel基底クラス
    /// </summary>
    public abstract class ESetupViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        protected ESetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack, ExitButtonState exitButtonState, [CallerFilePath] string caller = null)
            : base(objectArgs, skipOnBack, exitButtonState, caller)
        {
        }

        protected ESetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack, [CallerFilePath] string caller = null)
            : this(objectArgs, skipOnBack, ExitButtonState.PreviousEnable, caller)
        {
        }

        protected ESetupViewModelBase(object[] objectArgs, ExitButtonState exitButtonState, [CallerFilePath] string caller = null)
            : this(objectArgs, SkipBackState.PreviousEnable, exitButtonState, caller)
        {
        }

        /// <summary>
        /// When caller is not passed, [CallerFilePath] fills it with the source path of the calling
        /// constructor's file. Subclasses that forward their own caller let the most derived file
        /// reach the base.
        /// </summary>
        protected ESetupViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null)
            : this(objectArgs, SkipBackState.PreviousEnable, ExitButtonState.PreviousEnable, caller)
        {
        }
    }
}
