/*
 * These tests check how EPApplicationDLProcessService picks a source URL and a destination path
 * for an application's XML, and how it unzips a package. Service builds a new service each time
 * and initializes it with a handler built from a map of method names to functions.
 * StorageFactory.Cleanup is called so that the shared printer list holds only what a test adds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using Selnevel.EP.Setup.Core.CoreObjects.Printers;
using Selnevel.EP.Setup.Service.Services;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.Properties;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// Where each application package of a download goes: the common download (J9) works before
    /// any printer is chosen, the per-model download (J30) skips what the market does not require.
    /// </summary>
    public class EPApplicationDLProcessServiceTests
    {
        private static EPApplicationDLProcessService Service()
        {
            // For one argument, GetAppXMLFilePath gives /dl/common/<id>.xml; for two, it gives
            // /dl/<first>/<second>.xml. IsRequiredApp is true only for "DRV".
            var handler = Fake<IExtendedDLSrcDstMakeHandler>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["GetAppXMLFilePath"] = a => a.Length == 1 ? $"/dl/common/{a[0]}.xml" : $"/dl/{a[0]}/{a[1]}.xml",
                ["IsRequiredApp"] = a => (string)a[0] == "DRV",
            });
            var service = new EPApplicationDLProcessService(new object[0]);
            PropertyChangedEventHandler usecaseEvents = null;
            // The events argument is passed by ref starting as null; only the handler argument is
            // not null.
            service.Initialize(null, handler, null, ref usecaseEvents);
            return service;
        }

        [Fact]
        public void TheCommonDownloadNeedsNoPrinter()
        {
            // The shared storage holds no printer, yet the common download still succeeds.
            StorageFactory.Cleanup();
            var app = new AppDownloadInfo { AppID = "LESP", AppXMLURL = "http://h/lesp.xml" };

            Assert.True(Service().GetSrcDstForAppXML(app, LatestType.Common, out string src, out string dst));
            Assert.Equal("http://h/lesp.xml", src);
            // The source is AppXMLURL unchanged, and the destination uses the one-argument path
            // with the AppID.
            Assert.Equal("/dl/common/LESP.xml", dst);
        }

        [Fact]
        public void TheModelDownloadGoesToThePrinterFolderAndSkipsApplicationsNotRequired()
        {
            StorageFactory.Cleanup();
            StorageFactory.GetSharedInstance<IPrinter>().Add(new EPUsbPrinter("PX-M5041F", "X1", "USB001"));
            var service = Service();
            var driver = new AppDownloadInfo { AppID = "DRV", AppXMLURL = "http://h/drv.xml" };
            var tool = new AppDownloadInfo { AppID = "TOOL", AppXMLURL = "http://h/tool.xml", IsRequiredApp = true };

            Assert.True(service.GetSrcDstForAppXML(driver, LatestType.Model, out _, out string dst));
            // The model name of the stored printer becomes the destination folder.
            Assert.Equal("/dl/PX-M5041F/DRV.xml", dst);
            Assert.False(service.GetSrcDstForAppXML(tool, LatestType.Model, out _, out _));
            // TOOL begins as required, but the handler says it is not required for this market, so
            // the call returns false and the flag is cleared.
            Assert.False(tool.IsRequiredApp);
            // Cleaning up afterwards keeps the printer added here out of later tests.
            StorageFactory.Cleanup();
        }

        [Fact]
        public void APackageUnzipsAgainOverTheFolderOfAnEarlierTry()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "src", "DRV"));
            File.WriteAllText(Path.Combine(dir, "src", "DRV", "Setup.exe"), "setup");
            var zip = Path.Combine(dir, "DRV.zip");
            // The zip holds a DRV folder containing Setup.exe.
            ZipFile.CreateFromDirectory(Path.Combine(dir, "src"), zip);
            try
            {
                Assert.NotNull(Service().ExecuteApplicationUnZip(zip));

                // The second unzip, by a new service, runs over the folder left by the first and
                // returns dir/DRV/DRV: the zip's inner DRV folder placed inside a folder named
                // after the zip.
                Assert.Equal(Path.Combine(dir, "DRV", "DRV"), Service().ExecuteApplicationUnZip(zip));
            }
            finally
            {
                // The temporary folder is deleted even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
