/*
 * Root of the contents document: an integer version, unlike the string versions elsewhere, plus
 * ink colour and ink status lookups and the per-status scene sets.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos {

    public interface ISmartGSContentsXMLInfo {
        int Version { get; set; }
        List<IInkColorData> InkColor { get; set; }
        List<IInkStatusData> InkStatus { get; set; }
        List<IScenesData> StatusDetail { get; set; }
    }
}
