using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// プリンタ関連の送受信時に使用する情報
    /// </summary>
    public class PrinterCommInfo : IPrinterCommInfo
    {
        /// <summary>
        /// プリンタISU用パラメータのタイムアウト時間
        /// </summary>
        public int PuConnectionTimeout { get; set; }
        /// <summary>
        /// プリンタISU用パラメータの取得リトライ回数
        /// </summary>
        public int PuConnectionTryCount { get; set; }
        /// <summary>
        /// プリンタISU用パラメータの再取得待ち時間
        /// </summary>
        public int PuConnectionRetryWaitTime { get; set; }
    }
}
