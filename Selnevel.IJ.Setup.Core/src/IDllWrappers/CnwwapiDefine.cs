namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// ライブラリのAPI初期値定義
    /// </summary>
    public static class CnwwapiDefine
    {
        /// <summary>
        /// プロセスのタイムアウトのデフォルト値(ms)
        /// </summary>
        public static readonly uint ProcessTimeoutInfinite = uint.MaxValue;


    }
}
