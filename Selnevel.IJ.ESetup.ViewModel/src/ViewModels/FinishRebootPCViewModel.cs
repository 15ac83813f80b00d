/*
 * Offers two end-of-setup choices, both of which first create the desktop and RUI shortcuts. One
 * then closes the window and reboots at once; the other opens the remote UI and closes the window
 * without rebooting.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 画面番号：信号42-44 終了：再起動 画面.
    /// </summary>
    public class FinishRebootPCViewModel : FinishViewModelBase
    {
        /// <summary>　
        /// コンストラクタ.
        /// </summary>
        /// <param name="objectArgs">パラメータ.</param>
        public FinishRebootPCViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // Shortcut creation comes before CloseWindowAndReboot so that it runs before the
            // window closes; both commands are registered as time-consuming.
            this.RestartNowCommand = this.RegisterCommand(() =>
                {
                    CreateDesktopShortcut();
                    CreateRUIShortcut();
                    this.CloseWindowAndReboot();
                    return;
                }, "RestartNowCommand", ViewCommandType.TimeConsumingCommand);

            // Runs the same shortcut steps as RestartNowCommand, but opens the remote UI before
            // the window closes and requests no reboot here.
            this.LaterCommand = this.RegisterCommand(() =>
                {
                    CreateDesktopShortcut();
                    CreateRUIShortcut();
                    this.OpenRemoteUI();
                    this.CloseWindow();
                    return;
                }, "LaterCommand", ViewCommandType.TimeConsumingCommand);
        }

        /// <summary>
        /// Gets or sets 再起動ボタンを押す.
        /// </summary>
        public CommandExecutor RestartNowCommand 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets 後で再起動ボタンを押す.
        /// </summary>
        public CommandExecutor LaterCommand
        {
            get;
            set;
        }
    }
}
