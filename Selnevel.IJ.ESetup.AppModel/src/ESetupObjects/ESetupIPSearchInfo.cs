using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    /// <summary>
    /// <see cref="IESetupIPSearchInfo"/> を実装する ESetup IPアドレスオブジェクトです。
    /// </summary>
    public class ESetupIPSearchInfo : IESetupIPSearchInfo
    {
        /// <inheritdoc/>
        public string Address { get; private set; } = string.Empty;

        /// <inheritdoc/>
        public IPSearchType IpSearchType { get; private set; }

        /// <inheritdoc/>
        public void UpdateIPSearchInfo(string address, IPSearchType iPSearchType)
        {
            // Empty addresses and the Empty type are ignored, so an earlier special search is
            // kept; only ClearIPSearchInfo goes back to Empty.
            if (string.IsNullOrEmpty(address) ||
                iPSearchType == IPSearchType.Empty)
            {
                return;
            }

            this.Address = address;
            this.IpSearchType = iPSearchType;
        }

        /// <inheritdoc/>
        public void ClearIPSearchInfo()
        {
            this.Address = string.Empty;
            this.IpSearchType = IPSearchType.Empty;
        }
    }
}
