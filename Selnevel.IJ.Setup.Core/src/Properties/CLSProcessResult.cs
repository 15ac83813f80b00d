/*
 * Overall CLS process outcome: one failure per stage plus two success results; Empty is 0.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum CLSProcessResult
    {
        Empty = 0,
        NonExecutionableEnvironment,
        ClsDetectionFailed,
        ClsConnectionFailed,
        ApSearchByPrinterFailed,
        CommunicationFailed,
        ApSearchByPrinterSuccess,
        SendApInfoSuccess,
    }
}
