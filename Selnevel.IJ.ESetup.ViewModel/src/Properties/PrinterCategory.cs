/*
 * Printer class returned by IESetupDriverSetupUseCase.PrinterCategory; Empty is the zero default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum PrinterCategory
    {
        Empty = 0,

        // 複合機
        MFP,

        // 単機能機
        SFP,
    }
}
