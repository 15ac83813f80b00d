/*
 * Shared contract that gives use cases an ErrorExitAction for error exits.
 */
namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupCommonAction
    {
        /// <summary>
        /// 常時実行するエラー終了時の処理
        /// </summary>
        void ErrorExitAction();
    }
}
