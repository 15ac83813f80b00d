using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreObjects
{
    /// <summary>
    /// アプリのダウンロード情報オブジェクトクラス
    /// </summary>
    public class AppDownloadInfo : IAppDownloadInfo
    {
        #region プロパティ

        /// <summary>
        /// アプリケーションID
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// アプリケーション バージョン番号
        /// </summary>
        public string AppVer { get; set; }

        /// <summary>
        /// アプリケーションXMLダウンロードURL
        /// </summary>
        public string AppXMLURL { get; set; }

        /// <summary>
        /// 必須アプリケーションか
        /// </summary>
        public bool IsRequiredApp { get; set; }

        /// <summary>
        /// アプリケーションXMLフルパス
        /// </summary>
        public string AppXMLFullPath { get; set; }

        /// <summary>
        /// アプリケーションモジュール ダウンロードURL
        /// </summary>
        public string AppModuleURL { get; set; }

        /// <summary>
        /// アプリケーションモジュール フルパス
        /// </summary>
        public string AppModuleFullPath { get; set; }

        /// <summary>
        /// アプリケーションモジュール解凍フルパス
        /// </summary>
        public string AppModuleUnZipFullPath { get; set; }

        /// <summary>
        /// アプリケーション処理状況
        /// </summary>
        public AppDLProcessStep AppDLProcessStep { get; set; }
        #endregion
    }
}
