/*
 * Keeps the address and the kind of an IP or hostname printer search. UpdateIPSearchInfo sets both
 * together and ClearIPSearchInfo clears them.
 */
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    public interface IESetupIPSearchInfo
    {
        string Address { get; }

        IPSearchType IpSearchType { get; }

        void UpdateIPSearchInfo(string address, IPSearchType iPSearchType);

        void ClearIPSearchInfo();
    }
}
