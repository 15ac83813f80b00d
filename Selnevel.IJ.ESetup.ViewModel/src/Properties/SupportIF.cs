/*
 * Interface kinds in IESetupPrinter.SupportIFPriorityList; None differs from the Empty default.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public enum SupportIF
    {
        Empty = 0,
        None,
        Usb,
        Wired,
        Wireless
    }
}
