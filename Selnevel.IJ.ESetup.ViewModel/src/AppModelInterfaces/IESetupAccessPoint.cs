using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// アクセスポイント情報I/F
    /// </summary>
    public interface IESetupAccessPoint
    {
        /// <summary>
        /// SSID
        /// </summary>
        string Ssid { get; }

        /// <summary>
        /// MACアドレス
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// 認証方式
        /// </summary>
        ApPassAuth Authentication { get; }

        /// <summary>
        /// アンテナ信号強度
        /// </summary>
        int SignalLevel { get; }

        /// <summary>
        /// 信号強度レベル
        /// </summary>
        RadioAntennaLevel AntennaLevel { get; }

        /// <summary>
        /// 入力されたパスワード
        /// </summary>
        string EnteredPassword { get; set; }

        /// <summary>
        /// 接続アクセスポイントの取得
        /// </summary>
        /// <returns>アクセスポイント情報</returns>
        object GetAccessPoint();
    }
}
