using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Master/ESP共通ViewModelBase抽象クラス
    /// </summary>
    public abstract class ESetupViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        /// <param name="skipOnBack">遷移元から戻った時の対応</param>
        /// <param name="exitButtonState">終了ボタン状態</param>
        /// <param name="caller">呼出元のパス</param>
        protected ESetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack, ExitButtonState exitButtonState, [CallerFilePath] string caller = null) : base(objectArgs, skipOnBack, exitButtonState, caller)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        /// <param name="skipOnBack">遷移元から戻った時の対応</param>
        /// <param name="caller">呼出元のパス</param>
        protected ESetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack, [CallerFilePath] string caller = null) : this(objectArgs, skipOnBack, ExitButtonState.Invisible, caller)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        /// <param name="exitButtonState">終了ボタン状態</param>
        /// <param name="caller">呼出元のパス</param>
        protected ESetupViewModelBase(object[] objectArgs, ExitButtonState exitButtonState, [CallerFilePath] string caller = null) : this(objectArgs, SkipBackState.CanRollback, exitButtonState, caller)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objectArgs">引数</param>
        /// <param name="caller">呼出元のパス</param>
        protected ESetupViewModelBase(object[] objectArgs, [CallerFilePath] string caller = null) : this(objectArgs, SkipBackState.CanRollback, ExitButtonState.Invisible, caller)
        {
        }
    }
}
