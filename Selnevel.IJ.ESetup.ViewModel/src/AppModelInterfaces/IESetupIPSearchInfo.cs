using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// IPアドレス検索情報I/F
    /// </summary>
    public interface IESetupIPSearchInfo
    {
        /// <summary>
        /// アドレス
        /// </summary>
        string Address { get; }

        /// <summary>
        /// IPアドレス検索方式種別
        /// </summary>
        IPSearchType IpSearchType { get; }

        /// <summary>
        /// IPアドレス検索情報を更新する
        /// </summary>
        /// <param name="address">IPアドレス検索画面のアドレス</param>
        /// <param name="iPSearchType">IPアドレス検索画面で選択された方式</param>
        void UpdateIPSearchInfo(string address, IPSearchType iPSearchType);

        /// <summary>
        /// IPアドレス検索情報をクリアする
        /// </summary>
        void ClearIPSearchInfo();
    }
}
