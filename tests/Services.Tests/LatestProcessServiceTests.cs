/*
 * Writes a Latest document to a temporary file, parses it, and passes it through
 * CreateAppDownloadInfo with a handler that answers for a French PC on Windows 10. The first test
 * traces six applications, of which two survive, each with its chosen URL and its required flag.
 * The second shows that a required application with no usable entry makes the whole result null,
 * even though another entry is valid.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Services;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// Which applications of Latest.xml the common download keeps (J9): the PC's language with EN
    /// as fallback, a supported OS and a URL; a required application that fails stops the list.
    /// </summary>
    public class LatestProcessServiceTests
    {
        /// <summary>
        /// The wizard's answers for a French PC on Windows 10: FR is the target language, OS
        /// major version 10 is supported.
        /// </summary>
        private sealed class FrenchWin10CheckHandler : IXMLCheckHandler
        {
            /// <summary>
            /// Filled by each test, so the same handler can mark different applications as
            /// required.
            /// </summary>
            public HashSet<string> Required { get; } = new HashSet<string>();

            public bool IsTargetLangApp(string langID) => langID == "FR";

            public bool IsRequiredApp(string appID) => this.Required.Contains(appID);

            public bool IsIgnoreApp(string appID) => appID == "IGNORED";

            /// <summary>
            /// An entry counts as supported when any of its listed OS major versions is "10", so
            /// "7" alone fails.
            /// </summary>
            public bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfo) => supportedOSInfo.Any(os => os.OsVer == "10");
        }

        /// <summary>
        /// One app element with one language entry per tuple, each holding its URL and a single OS
        /// major version.
        /// </summary>
        private static string App(string appId, params (string lang, string os, string url)[] entries)
        {
            string langs = string.Concat(entries.Select(e =>
                $"<lng lng_id=\"{e.lang}\"><app_manage_url>{e.url}</app_manage_url>" +
                $"<cover_os type=\"win\"><os><mj_ver>{e.os}</mj_ver></os></cover_os></lng>"));
            return $"<app app_id=\"{appId}\"><cover_lng type=\"multi\">{langs}</cover_lng></app>";
        }

        private static LatestXMLInfo Latest(params string[] apps)
        {
            string path = Path.GetTempFileName();
            // The cd_ver value is only needed to make the document complete; the apps go inside
            // app_list in the order given.
            File.WriteAllText(path, "<latest><cd_ver>1</cd_ver><app_list>" + string.Concat(apps) + "</app_list></latest>");
            try
            {
                // The file is deleted as soon as the constructor returns, so the test relies on
                // the constructor having read everything it needs.
                return new LatestXMLInfo(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static LatestProcessService Service(IXMLCheckHandler handler)
        {
            var service = new LatestProcessService(new object[0]);
            // Initialize takes the event handler by ref, so it needs a variable; it starts null
            // because the test subscribes to nothing.
            System.ComponentModel.PropertyChangedEventHandler usecaseEvents = null;
            service.Initialize(handler, null, null, ref usecaseEvents);
            return service;
        }

        [Fact]
        public void KeepsTheTargetLanguageOrEnglishOnASupportedOsAndDropsTheRest()
        {
            // DRV has FR and gets drv_fr. MANUAL has no FR and falls back to EN. OLDTOOL's only FR
            // entry is for OS 7, so it is dropped. JPONLY has neither FR nor EN. NOURL's FR URL is
            // empty. IGNORED is refused by the handler.
            var latest = Latest(
                App("DRV", ("EN", "10", "http://h/drv_en.xml"), ("FR", "10", "http://h/drv_fr.xml")),
                App("MANUAL", ("EN", "10", "http://h/manual_en.xml"), ("DE", "10", "http://h/manual_de.xml")),
                App("OLDTOOL", ("FR", "7", "http://h/old.xml")),
                App("JPONLY", ("JP", "10", "http://h/jp.xml")),
                App("NOURL", ("FR", "10", "")),
                App("IGNORED", ("FR", "10", "http://h/ign.xml")));
            var handler = new FrenchWin10CheckHandler();
            handler.Required.Add("DRV");

            var kept = Service(handler).CreateAppDownloadInfo(latest);

            // The kept applications keep their document order.
            Assert.Equal(new[] { "DRV", "MANUAL" }, kept.Select(a => a.AppID));
            Assert.Equal(new[] { "http://h/drv_fr.xml", "http://h/manual_en.xml" }, kept.Select(a => a.AppXMLURL));
            // Only DRV is in the handler's Required set, so only DRV is flagged.
            Assert.Equal(new[] { true, false }, kept.Select(a => a.IsRequiredApp));
        }

        [Fact]
        public void ARequiredApplicationForAnotherOsStopsTheWholeList()
        {
            // MANUAL is valid on its own; DRV is required, but its only FR entry is for OS 7, and
            // that failure nulls the list.
            var latest = Latest(
                App("MANUAL", ("EN", "10", "http://h/manual_en.xml")),
                App("DRV", ("FR", "7", "http://h/drv_fr.xml")));
            var handler = new FrenchWin10CheckHandler();
            handler.Required.Add("DRV");

            Assert.Null(Service(handler).CreateAppDownloadInfo(latest));
        }
    }
}
