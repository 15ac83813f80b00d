/*
 * Loads a latest.xml file and maps each known child of the root element. Six cd_* elements go into
 * string properties, cover_os, device_info and msetup_info go into their own objects, and every
 * child of app_list becomes an AppInfo. As in ApplicationXMLInfo, a load failure is only traced
 * and leaves all properties null. Children are visited in document order, so a repeated element
 * overwrites the earlier result, and a name not in the switch is ignored.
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
    /// LATEST情報XMLデータ保持クラス
    /// </summary>
    public class LatestXMLInfo : ILatestXMLInfo
    {
        #region プロパティ
        /// <summary>
        /// ドキュメント形式
        /// </summary>
        public string CDFormat { get; set; }

        /// <summary>
        /// ドキュメントID
        /// </summary>
        public string CDDocID { get; set; }

        /// <summary>
        /// ドキュメントバージョン
        /// </summary>
        public string CDVer { get; set; }

        /// <summary>
        /// ダウンロード種別
        /// </summary>
        public string CDType { get; set; }

        /// <summary>
        /// 制作番号
        /// </summary>
        public string CDNo { get; set; }

        /// <summary>
        /// 言語
        /// </summary>
        public string CDLang { get; set; }

        /// <summary>
        /// My セットアップでサポートしているOS情報を提供します
        /// </summary>
        public IMyCoverOS MyCoverOS { get; set; }

        /// <summary>
        /// デバイス情報を提供します
        /// </summary>
        public IDeviceInfo DeviceInfo { get; set; }

        /// <summary>
        /// My セットアップ情報を提供します
        /// </summary>
        public IMSetupInfo MSetupInfo { get; set; }

        /// <summary>
        /// アプリケーション情報リストを提供します
        /// </summary>
        public List<IAppInfo> AppInfoList { get; set; }

        /// <summary>
        /// latest.xmlから読み込んだXElを保持する
        /// </summary>
        private readonly XElement cLatestXElm;
        #endregion プロパティ

        #region 公開メソッド

        /// <summary>
        /// latestXMLファイルの指定パスを読み込み、データを保持する
        /// </summary>
        /// <param name="latestXMLFilePath">latest.xmlの指定パス</param>
        public LatestXMLInfo(string latestXMLFilePath)
        {
            // Loading errors are swallowed after a trace log. The early return skips parsing
            // entirely, so the field and every property remain null.
            try
            {
                this.cLatestXElm = XElement.Load(latestXMLFilePath);
            }
            catch (Exception ex)
            {
                // The failure goes only to CrossModelHandler.TraceLog, and no exception reaches
                // the caller.
                CrossModelHandler.TraceLog("LatestXML Load Failed Exception：" + ex.Message.ToString(CultureInfo.InvariantCulture));
                return;
            }
            // Only direct children of the root are examined, and root attributes are not read.
            foreach (var item in this.cLatestXElm.Elements().Select(item => item))
            {
                switch (item.Name.ToString())
                {
                    case "cd_format":
                        this.CDFormat = item.Value;
                        break;
                    case "cd_doc_id":
                        this.CDDocID = item.Value;
                        break;
                    case "cd_ver":
                        this.CDVer = item.Value;
                        break;
                    case "cd_type":
                        this.CDType = item.Value;
                        break;
                    case "cd_no":
                        this.CDNo = item.Value;
                        break;
                    // The element name is cd_lng, and only that exact name fills CDLang.
                    case "cd_lng":
                        this.CDLang = item.Value;
                        break;
                    // Each of these constructors is handed the whole element, not just its text.
                    case "cover_os":
                        this.MyCoverOS = new MyCoverOS(item);
                        break;
                    case "device_info":
                        this.DeviceInfo = new DeviceInfo(item);
                        break;
                    case "msetup_info":
                        this.MSetupInfo = new MSetupInfo(item);
                        break;
                    case "app_list":
                        // AppInfoList is created only when app_list exists. It is null when
                        // app_list is absent and empty when app_list has no children. Each child
                        // becomes one AppInfo whatever its element name.
                        this.AppInfoList = new List<IAppInfo>();
                        foreach (var ali in item.Elements().Select(appItem => appItem))
                        {
                            this.AppInfoList.Add(new AppInfo(ali));
                        }
                        break;
                }
            }
        }
        #endregion 公開メソッド

    }
}
