/*
 * Checks that the XML description readers turn downloaded text into object trees, building each
 * one from a file path. A private helper writes the XML to a temporary file, hands the path to the
 * reader's constructor and deletes the file afterwards. Each test then walks the parsed tree. It
 * checks the values read, which lists come back empty and which come back null, and how a cut-off
 * document is taken.
 */
using System.IO;
using System.Linq;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The descriptions the wizard downloads (Latest.xml, an application's XML, the send-details
    /// XML) are read into the objects the download jobs decide on.
    /// </summary>
    public class XmlDescriptionTests
    {
        /// <summary>
        /// The readers take a path, not a string, so the text goes through a file. The finally
        /// block deletes that file whether the constructor returns or throws.
        /// </summary>
        private static T Parse<T>(string xml, System.Func<string, T> parse)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            try
            {
                return parse(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LatestXml_GivesEachApplicationItsLanguagesUrlsAndOsVersions()
        {
            // DRV has two languages. EN carries two os entries and FR has an empty cover_os. ESP
            // has a cover_lng with no lng at all, so it gives the shapes a list can take: filled,
            // empty and absent.
            var latest = Parse(
                "<latest><cd_ver>3.1</cd_ver><cd_lng>EN</cd_lng>" +
                "<device_info><device_id>TS8300</device_id><printer_driver_name>TS8300 series</printer_driver_name></device_info>" +
                "<app_list>" +
                "<app app_id=\"DRV\"><cover_lng type=\"multi\">" +
                "<lng lng_id=\"EN\"><app_manage_url>http://dl/en/app.xml</app_manage_url>" +
                "<cover_os type=\"win\"><os><mj_ver>10</mj_ver><sp_ver>0</sp_ver><architecture>x64</architecture></os><os><mj_ver>11</mj_ver></os></cover_os></lng>" +
                "<lng lng_id=\"FR\"><app_manage_url>http://dl/fr/app.xml</app_manage_url><cover_os type=\"win\"/></lng>" +
                "</cover_lng></app>" +
                "<app app_id=\"ESP\"><cover_lng type=\"single\"/></app>" +
                "</app_list></latest>",
                p => new LatestXMLInfo(p));

            Assert.Equal("3.1", latest.CDVer);
            Assert.Equal("EN", latest.CDLang);
            Assert.Equal("TS8300 series", latest.DeviceInfo.PrinterDriverName);
            Assert.Equal(new[] { "DRV", "ESP" }, latest.AppInfoList.Select(a => a.AppID));
            var byLang = latest.AppInfoList[0].AppCoverLang.AppInfoListByLang;
            Assert.Equal(new[] { "EN", "FR" }, byLang.Select(l => l.LangID));
            Assert.Equal("http://dl/fr/app.xml", byLang[1].AppUrl);
            var os = byLang[0].AppCoverOS.SupportedOSInfo;
            // The second os entry has only mj_ver, yet it still counts, so the list holds 2 items
            // in document order.
            Assert.Equal(new[] { "10", "11" }, os.Select(o => o.OsVer));
            Assert.Equal("x64", os[0].Architecture);
            // A cover_lng with no lng children yields an empty list rather than null, unlike the
            // missing sets of a record further on.
            Assert.Empty(latest.AppInfoList[1].AppCoverLang.AppInfoListByLang);
        }

        [Fact]
        public void LatestXml_CutOffDownload_LeavesNoApplicationList()
        {
            // The latest process takes a missing list as a failed parse.
            var latest = Parse("<latest><cd_ver>3.1</cd_ver><app_list><app app_id=\"DRV\">", p => new LatestXMLInfo(p));

            // cd_ver is complete in this text, yet CDVer comes back null too. An unreadable
            // document therefore sets none of the fields, not just the ones after the cut.
            Assert.Null(latest.AppInfoList);
            Assert.Null(latest.CDVer);
        }

        [Fact]
        public void ApplicationXml_GivesEachRecordItsOsTargetsAndDownloads()
        {
            // Record r1 fills every set. r2 is a bare element with only its id and ver attributes.
            var app = Parse(
                "<app_info app_id=\"DRV\">" +
                "<application><name>Printer Driver</name><os>win</os><lang>EN</lang></application>" +
                "<record_set>" +
                "<record id=\"r1\" ver=\"1.20\">" +
                "<cover_os_set><cover_os><os_ver>10</os_ver><lower>0</lower><arch>x64</arch></cover_os></cover_os_set>" +
                "<target_set><target><cd_type_set><cd_type>drv</cd_type></cd_type_set>" +
                "<model_set><model>TS8300</model><model>TS8400</model></model_set></target></target_set>" +
                "<download_set><download id=\"full\"><url>http://dl/drv.zip</url><size>1024</size><capacity>4096</capacity></download></download_set>" +
                "</record>" +
                "<record id=\"r2\" ver=\"1.10\"/>" +
                "</record_set></app_info>",
                p => new ApplicationXMLInfo(p));

            Assert.Equal("DRV", app.AppID);
            Assert.Equal("Printer Driver", app.ApplicationInfo.Name);
            Assert.Equal(new[] { "1.20", "1.10" }, app.RecordInfoList.Select(r => r.RecordVer));
            var record = app.RecordInfoList[0];
            // The lower element lands in SpVer, and arch in Architecture.
            Assert.Equal("0", record.CoverOSInfoList[0].SpVer);
            Assert.Equal("x64", record.CoverOSInfoList[0].Architecture);
            Assert.Equal(new[] { "TS8300", "TS8400" }, record.TargetInfoList[0].TargetModel);
            Assert.Equal(new[] { "drv" }, record.TargetInfoList[0].CdType);
            var download = record.DownloadInfoList.Single();
            // Size stays the string "1024". Capacity is not part of this check.
            Assert.Equal(("full", "http://dl/drv.zip", "1024"), (download.ID, download.URL, download.Size));
            // A record without sets leaves them null, not empty.
            Assert.Null(app.RecordInfoList[1].DownloadInfoList);
        }

        [Fact]
        public void SendDetailsXml_KeepsTheTextsOfEachRegionApart()
        {
            // Only three of the four regional fields are given, so the one left out,
            // analysis_detail_ww, shows what an absent element yields.
            var details = Parse(
                "<send_details><version>7</version>" +
                "<service_detail_ww>service ww</service_detail_ww><privacy_policy_ww>policy ww</privacy_policy_ww>" +
                "<service_detail_cn>service cn</service_detail_cn><analysis_detail_cn>analysis cn</analysis_detail_cn>" +
                "</send_details>",
                p => new SendDetailsXMLInfo(p));

            Assert.Equal("7", details.Version);
            Assert.Equal("service ww", details.ServiceDetail_WW);
            Assert.Equal("policy ww", details.PrivacyPolisy_WW);
            Assert.Equal("service cn", details.ServiceDetail_CN);
            Assert.Equal("analysis cn", details.AnalysisDetail_CN);
            // An element missing from the XML leaves its property null, not an empty string.
            Assert.Null(details.AnalysisDetail_WW);
        }
    }
}
