/*
 * Loads an app.xml file and maps its root element: the app_id attribute, the application element
 * into ApplicationInfo, and each child of record_set into a RecordInfo. Load failures are only
 * traced, leaving every property null, so callers must check for null rather than catch an
 * exception. Unknown attributes and elements are skipped.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// APP情報XMLデータ保持クラス
    /// </summary>
    public class ApplicationXMLInfo : IApplicationXMLInfo
    {
        #region プロパティ
        /// <summary>
        /// アプリケーションID
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// アプリケーション情報を提供します
        /// </summary>
        public IApplicationInfo ApplicationInfo { get; set; }

        /// <summary>
        /// レコード情報リストを提供します
        /// </summary>
        public List<IRecordInfo> RecordInfoList { get; set; }

        /// <summary>
        /// app.xmlから読み込んだXElを保持する
        /// </summary>
        private readonly XElement applicationXElm;
        #endregion プロパティ

        #region 公開メソッド

        /// <summary>
        /// AppXMLファイルの指定パスを読み込み、データを保持する
        /// </summary>
        /// <param name="appXMLFilePath">app.xmlの指定パス</param>
        public ApplicationXMLInfo(string appXMLFilePath)
        {
            // Any exception from loading, such as a missing file or malformed XML, is logged. The
            // constructor then returns early, before any parsing, with all properties null.
            try
            {
                this.applicationXElm = XElement.Load(appXMLFilePath);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog("AppXML Load Failed Exception：" + ex.Message.ToString(CultureInfo.InvariantCulture));
                return;
            }

            // アトリビュート
            foreach (var att in applicationXElm?.Attributes().Select(item => item))
            {
                // Only the root's app_id attribute is used. A file without it leaves AppID null.
                if(att.Name.ToString() == "app_id")
                {
                    this.AppID = att.Value;
                }
            }

            // エレメント
            foreach (var ele in applicationXElm?.Elements().Select(item => item))
            {
                switch (ele.Name.ToString())
                {
                    case "application":
                        this.ApplicationInfo = new ApplicationInfo(ele);
                        break;
                    // The list exists only when record_set appears, and a second record_set
                    // replaces the list built from the first. Each child becomes one RecordInfo
                    // regardless of its element name.
                    case "record_set":
                        this.RecordInfoList = new List<IRecordInfo>();
                        foreach (var recordEle in ele?.Elements().Select(item => item))
                        {
                            this.RecordInfoList.Add(new RecordInfo(recordEle));
                        }
                        break;
                    default:
                        continue;
                }
            }
        }
        #endregion 公開メソッド
    }
}
