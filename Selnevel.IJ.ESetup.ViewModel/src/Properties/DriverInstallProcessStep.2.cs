/*
 * Step value held in IESetupDriverSetupUseCase.DriverInstallProcessStep; Empty is the zero
 * default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum DriverInstallProcessStep
    {
        Empty = 0,

        // IJプリンタドライバインストール中
        DriverInstalling,

        // インストール完了した
        ProcessComplete
    }
}
