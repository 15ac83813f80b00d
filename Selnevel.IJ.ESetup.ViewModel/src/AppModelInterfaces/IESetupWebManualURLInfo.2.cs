/*
 * Pairs a manual kind with its URL; the kind must be a value type, such as an enum.
 */
namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupWebManualURLInfo<T> where T : struct
    {
        T ManualType { get;}
        string Url { get; }
    }
}
