namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupApSearchInfo構造体)
    /// </summary>
    public interface ICnwidssSetupApSearchInfo
    {
        /// <summary>
        /// Gets or sets サーチ動作サポート
        /// </summary>
        int Dot11APSearchSupport { get; set; }

        /// <summary>
        /// Gets or sets BSSIDサーチ指定サポート
        /// </summary>
        int Dot11APSearchSetBSSIDSupport { get; set; }

        /// <summary>
        /// Gets or sets SSIDサーチ応答待ち時間
        /// </summary>
        int Dot11APSearchEndTime { get; set; }

        /// <summary>
        /// Gets or sets APサーチ取得データ件数
        /// </summary>
        int Dot11APSearchcanResultCount { get; set; }
    }
}
