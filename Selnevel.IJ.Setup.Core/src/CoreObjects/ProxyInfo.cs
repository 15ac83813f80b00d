using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// プロキシ設定データ格納クラス
    /// </summary>
    public class ProxyInfo : IProxyInfo
    {
        #region プロパティ

        /// <summary>
        /// 認証
        /// </summary>
        public string Identification { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password { get; set; }
        #endregion
    }
}
