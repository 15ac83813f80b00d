using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// アクセスポイント情報を扱う投影インターフェースです。
    /// </summary>
    public interface IESetupAccessPoint
    {
        /// <summary>
        /// SSIDを取得します。
        /// </summary>
        string Ssid { get; }

        /// <summary>
        /// MACアドレスを取得します。
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// 認証方式を取得します。
        /// </summary>
        ApPassAuth Authentication { get; }

        /// <summary>
        /// シグナルレベルを取得します。
        /// </summary>
        int SignalLevel { get; }

        /// <summary>
        /// 電波アンテナレベルを取得します。
        /// </summary>
        RadioAntennaLevel AntennaLevel { get; }

        /// <summary>
        /// 入力したパスワードを取得または設定します。
        /// </summary>
        /// <remarks>SSIDはプリンタが見つけた時は変化しやすいため、バックアップは持たせない</remarks>
        string EnteredPassword { set; get; }

        /// <summary>
        /// モデル層のオブジェクトを取得します。
        /// </summary>
        object GetAccessPoint();
    }
}
