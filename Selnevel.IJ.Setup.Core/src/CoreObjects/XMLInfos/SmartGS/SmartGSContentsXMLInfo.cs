/*
 * Holds contents data: a version number and lists of ink colours, ink statuses and per-status
 * scene groups. The constructor sets Version to 0 and starts each list empty, so an unfilled
 * instance can be read without null checks.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS
{
    /// <summary>
    /// Contents.xml的な情報
    /// </summary>
    public class SmartGSContentsXMLInfo : ISmartGSContentsXMLInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SmartGSContentsXMLInfo()
        {
            this.Version = 0;
            this.InkColor = new List<IInkColorData>();
            this.InkStatus = new List<IInkStatusData>();
            this.StatusDetail = new List<IScenesData>();
        }

        public int Version { get; set; }
        public List<IInkColorData> InkColor { get; set; }
        public List<IInkStatusData> InkStatus { get; set; }
        public List<IScenesData> StatusDetail { get; set; }
    }
}
