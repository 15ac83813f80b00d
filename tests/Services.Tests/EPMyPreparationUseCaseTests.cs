/*
 * Writes a SendDetails document to a temporary file, puts its parsed info in the shared store,
 * asks the use case whether the consent details are shown, then empties the store and deletes the
 * file. The three cases are a complete file, one with a single text left out, and one with a
 * non-numeric version.
 */
using System.IO;
using System.Linq;
using Selnevel.EP.Setup.UseCase.MyPreparation;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The sending-information consent (J11) shows its details only when the downloaded
    /// SendDetails.xml is complete: a numeric version and all six WW and CN texts.
    /// </summary>
    public class EPMyPreparationUseCaseTests
    {
        /// <summary>
        /// Each name becomes one element whose text is a URL built from that name, so the file
        /// holds an element for each name passed and for no other.
        /// </summary>
        private static readonly string[] Texts =
        {
            "service_detail_ww", "analysis_detail_ww", "privacy_policy_ww",
            "service_detail_cn", "analysis_detail_cn", "privacy_policy_cn",
        };

        private static bool ShowsDetails(string version, params string[] texts)
        {
            // A new file for each call, so the three cases in the test never read each other's
            // content.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<send_details><version>" + version + "</version>"
                + string.Concat(texts.Select(t => $"<{t}>https://example.invalid/{t}.html</{t}>")) + "</send_details>");
            try
            {
                // Emptying the stores first means the use case sees only the info added on the
                // next line, not one left by an earlier test.
                StorageFactory.Cleanup();
                StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().Add(new SendDetailsXMLInfo(path));
                return new EPMyPreparationUseCase(new object[0]).IsNeedShowSendingInformationDetails();
            }
            finally
            {
                // This runs even when the use case throws, so no entry and no temporary file
                // outlive the call.
                StorageFactory.Cleanup();
                File.Delete(path);
            }
        }

        [Fact]
        public void DetailsAreShownOnlyForACompleteSendDetailsFile()
        {
            Assert.True(ShowsDetails("3", Texts));
            // Everything else stays valid: the version is numeric and five of the six texts are
            // present, so only the missing CN analysis text can make this false.
            Assert.False(ShowsDetails("3", Texts.Where(t => t != "analysis_detail_cn").ToArray()));
            // All six texts are present here, so the version "v3" is the only thing that differs
            // from the first case.
            Assert.False(ShowsDetails("v3", Texts));
        }
    }
}
