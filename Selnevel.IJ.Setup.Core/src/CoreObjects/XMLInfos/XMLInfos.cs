/*
 * Builds object trees from XML by walking the attributes and child elements of an XElement and
 * matching names by exact string. MSetupInfo and StepInfo read a step list, an animation URL and
 * names. AppInfo descends through AppCoverLang, AppInfoByLang and AppCoverOS to
 * LatestSupportedOSInfo, and each constructor builds the next level from a child element. Unknown
 * names are skipped, a repeated name overwrites the earlier value, and an absent name leaves its
 * property null. SendDetailsXMLInfo loads a file itself; when loading fails it logs the error and
 * stops.
 */
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    #region AnimeXMLInfo
    /// <summary>
    /// Reads a step list, an animation URL and long and short names from the direct children of one
    /// element; StepList stays null unless a step_list child exists.
    /// </summary>
    public class MSetupInfo : IMSetupInfo
    {
        public List<IStepInfo> StepList { get; set; }
        public string AnimeURL { get; set; }
        public string LongName { get; set; }
        public string ShortName { get; set; }

        public MSetupInfo(XElement xElement)
        {
            // Names are compared against the full XName text, so an element in an XML namespace,
            // which prints as "{ns}name", would not match these cases.
            foreach (XElement x in xElement?.Elements().Select(item => item))
            {
                switch (x.Name.ToString())
                {
                    case "step_list":
                        // A second step_list child replaces the list built from the first, and
                        // every child of step_list becomes a StepInfo, whatever its name.
                        StepList = new List<IStepInfo>();
                        foreach (XElement y in x.Elements().Select(item => item))
                        {
                            StepList.Add(new StepInfo(y));
                        }
                        break;
                    case "anime_url":
                        AnimeURL = x.Value;
                        break;
                    case "LongName":
                        LongName = x.Value;
                        break;
                    case "ShortName":
                        ShortName = x.Value;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// One step: the step_num attribute and the text of a job_list child, both kept as raw strings.
    /// </summary>
    public class StepInfo : IStepInfo
    {
        public string StepNumber { get; set; }
        public string Parameter { get; set; }

        public StepInfo(XElement xElement)
        {
            foreach (XAttribute x in xElement?.Attributes().Select(item => item))
            {
                if (x.Name.ToString() == "step_num")
                {
                    StepNumber = x.Value;
                }
            }

            // If several job_list children exist, the last one's text wins.
            foreach (XElement x in xElement?.Elements().Select(item => item))
            {
                if (x.Name.ToString() == "job_list")
                {
                    Parameter = x.Value;
                }
            }
        }
    }
    #endregion

    #region MasterXMLInfo
    /// <summary>
    /// Reads an app_id attribute and a cover_lng child; without cover_lng, AppCoverLang stays null.
    /// </summary>
    public class AppInfo : IAppInfo
    {
        public string AppID { get; set; }
        public IAppCoverLang AppCoverLang { get; set; }

        public AppInfo(XElement xElement)
        {
            foreach (XAttribute x in xElement?.Attributes().Select(item => item))
            {
                if (x.Name.ToString() == "app_id")
                {
                    AppID = x.Value;
                }
            }
            foreach (XElement x in xElement?.Elements().Select(item => item))
            {
                if (x.Name.ToString() == "cover_lng")
                {
                    AppCoverLang = new AppCoverLang(x);
                }
            }
        }
    }
    /// <summary>
    /// Language coverage: the type attribute, plus one AppInfoByLang for every child element, with
    /// no check on the child's name.
    /// </summary>
    public class AppCoverLang : IAppCoverLang
    {
        public string LangModeType { get; set; }
        public List<IAppInfoByLang> AppInfoListByLang { get; set; }

        public AppCoverLang(XElement xElement)
        {
            foreach (XAttribute x in xElement?.Attributes().Select(item => item))
            {
                if (x.Name.ToString() == "type")
                {
                    LangModeType = x.Value;
                }
            }
            // The list is created before the loop, so it is empty rather than null when there are
            // no children.
            AppInfoListByLang = new List<IAppInfoByLang>();
            foreach (XElement x in xElement?.Elements().Select(item => item))
            {
                AppInfoListByLang.Add(new AppInfoByLang(x));
            }
        }
    }
    /// <summary>
    /// Per-language entry: the lng_id attribute, the app_manage_url text and a cover_os block,
    /// which stays null if absent.
    /// </summary>
    public class AppInfoByLang : IAppInfoByLang
    {
        public string LangID { get; set; }
        public string AppUrl { get; set; }
        public IAppCoverOS AppCoverOS { get; set; }

        public AppInfoByLang(XElement xElement)
        {
            foreach (XAttribute x in xElement?.Attributes().Select(item => item))
            {
                if (x.Name.ToString() == "lng_id")
                {
                    LangID = x.Value;
                }
            }

            foreach (XElement x in xElement?.Elements().Select(item => item))
            {
                switch (x.Name.ToString())
                {
                    case "app_manage_url":
                        AppUrl = x.Value;
                        break;
                    case "cover_os":
                        AppCoverOS = new AppCoverOS(x);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// OS coverage: the type attribute plus one LatestSupportedOSInfo for each child element.
    /// </summary>
    public class AppCoverOS : IAppCoverOS
    {
        public string OSType { get; set; }
        public List<ISupportedOSInfo> SupportedOSInfo { get; set; }

        public AppCoverOS(XElement xElement)
        {
            foreach (XAttribute x in xElement?.Attributes().Select(item => item))
            {
                if (x.Name.ToString() == "type")
                {
                    OSType = x.Value;
                }
            }
            SupportedOSInfo = new List<ISupportedOSInfo>();
            foreach (XElement x in xElement.Elements().Select(item => item))
            {
                SupportedOSInfo.Add(new LatestSupportedOSInfo(x));
            }
        }
    }
    /// <summary>
    /// One supported OS entry with major version, service pack version and architecture, all kept
    /// as unparsed strings.
    /// </summary>
    public class LatestSupportedOSInfo : ISupportedOSInfo
    {
        public string OsVer { get; set; }
        public string SpVer { get; set; }
        public string Architecture { get; set; }

        public LatestSupportedOSInfo(XElement xElement)
        {
            foreach (XElement x in xElement?.Elements().Select(item => item))
            {
                switch (x.Name.ToString())
                {
                    case "mj_ver":
                        OsVer = x.Value;
                        break;
                    case "sp_ver":
                        SpVer = x.Value;
                        break;
                    case "architecture":
                        Architecture = x.Value;
                        break;
                }
            }
        }
    }
    #endregion

    #region PrivacyPolicyXMLInfo
    /// <summary>
    /// Loads its own file rather than taking an element; on success the _WW and _CN fields and
    /// Version come from direct children of the root.
    /// </summary>
    public class SendDetailsXMLInfo : ISendDetailsXMLInfo
    {
        private readonly XElement cSendDetailsXElm;

        public string Version { get; set; }
        public string ServiceDetail_WW { get; set; }
        public string AnalysisDetail_WW { get; set; }
        public string PrivacyPolisy_WW { get; set; }
        public string ServiceDetail_CN { get; set; }
        public string AnalysisDetail_CN { get; set; }
        public string PrivacyPolisy_CN { get; set; }

        public SendDetailsXMLInfo(string sendDetailsXMLFilePath)
        {
            try
            {
                // XElement.Load throws on a missing file or malformed XML; that case is logged and
                // the constructor returns, leaving every property null.
                cSendDetailsXElm = XElement.Load(sendDetailsXMLFilePath);
            }
            catch(Exception e)
            {
                CrossModelHandler.TraceLog("SendDetailsXML Load Failed Exception：" + e.Message.ToString(System.Globalization.CultureInfo.InvariantCulture));
                return;
            }
            // Each known child name sets one property; a repeated name keeps the last value, and
            // other names are ignored.
            foreach (XElement XSP in cSendDetailsXElm.Elements().Select(item => item))
            {
                switch (XSP.Name.ToString())
                {
                    case "version":
                        Version = XSP.Value;
                        break;
                    case "service_detail_ww":
                        ServiceDetail_WW = XSP.Value;
                        break;
                    case "analysis_detail_ww":
                        AnalysisDetail_WW = XSP.Value;
                        break;
                    case "privacy_policy_ww":
                        PrivacyPolisy_WW = XSP.Value;
                        break;
                    case "service_detail_cn":
                        ServiceDetail_CN = XSP.Value;
                        break;
                    case "analysis_detail_cn":
                        AnalysisDetail_CN = XSP.Value;
                        break;
                    case "privacy_policy_cn":
                        PrivacyPolisy_CN = XSP.Value;
                        break;
                }
            }
        }
    }
    #endregion
}
