namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// ライブラリの初期値定義
    /// </summary>
    public static class CnwidsdDefaultValue
    {
        /// <summary>
        /// プリンタ検出の処理タイムアウト
        /// </summary>
        public static uint DISCOVER_PRINTER_TIMEOUT_MILLIS { get; } = 10000;


        /// <summary>
        /// プリンタ検出後、情報を取得する処理タイムアウト
        /// </summary>
        public static uint GET_PRINTER_INFO_TIMEOUT_MILLIS { get; } = 2000;
    }
}
