using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// 再利用できるかどうかを判定するための情報
    /// </summary>
    public class ReuseDLInfo : IReuseDLInfo
    {
        #region プロパティ
        /// <summary>
        /// ダウンロードしたXMLファイルへのパス(ファイル名含む)
        /// </summary>
        public string LatestFullPath { get; set; }

        /// <summary>
        /// LatestXMLInfoクラス（保存前に更新日時の比較をする必要あり）
        /// </summary>
        public ILatestXMLInfo LatestXMLInfo { get; set; }

        /// <summary>
        /// すべてのアプリの情報
        /// </summary>
        public List<IAppDownloadInfo> AppDownloadList { get; set; }
        #endregion
    }
}
