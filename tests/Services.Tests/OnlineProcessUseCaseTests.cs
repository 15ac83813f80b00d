/*
 * Runs the use case over two answered services. The latest service hands out two packages: DRV,
 * which is required, and TOOL, which is optional. The package service succeeds at every step
 * except ExecuteObtainFile for the source named by failingDownload. Unzip returns the destination
 * path without ".exe", and the use case records unzipped packages in the shared IAppDLFilePathInfo
 * store. Each build resets that store and the reuse info held on the use-case type, so no run sees
 * data from an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The common download (J9) before any printer is chosen: each package goes through its XML,
    /// download and unzip steps; an optional package that fails leaves the run complete, a
    /// required one fails it. A cancel made while no run is going fails only the next fetch.
    /// </summary>
    public class OnlineProcessUseCaseTests
    {
        /// <summary>
        /// Builds a fresh use case and runs a complete common download, so each call starts from an
        /// empty state.
        /// </summary>
        private static DownloadSetupResult RunCommonDownload(string failingDownload)
            => CommonDownload(failingDownload).ExecuteLatestDLProcess(LatestType.Common);

        private static OnlineProcessUseCase CommonDownload(string failingDownload)
        {
            StorageFactory.Cleanup();
            // The reuse info is reached through the type, not an instance, so without these resets
            // a new use case could pick up the Latest path, info and list of an earlier run.
            OnlineProcessUseCase.CommonReuseDLInfo.LatestFullPath = null;
            OnlineProcessUseCase.CommonReuseDLInfo.LatestXMLInfo = null;
            OnlineProcessUseCase.CommonReuseDLInfo.AppDownloadList = null;

            var latest = Fake<ILatestProcessService>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["CreateLatestDLFolder"] = a => true,
                ["CreateSendDetailsDLFolder"] = a => true,
                ["GetSrcDstForLatestXML"] = a =>
                {
                    // Sets the source and destination of Latest.xml, and reports success only for
                    // the Common type.
                    a[1] = "http://h/cd_comp.xml";
                    a[2] = "/dl/LATEST_XML/Common/Latest.xml";
                    return a[0] is LatestType type && type == LatestType.Common;
                },
                ["ExecuteObtainFile"] = a => DownloadResult.Success,
                ["LatestXMLParse"] = a => true,
                ["CreateAppDownloadInfo"] = a => new List<IAppDownloadInfo>
                {
                    new AppDownloadInfo { AppID = "DRV", AppXMLURL = "http://h/DRV.xml", IsRequiredApp = true },
                    new AppDownloadInfo { AppID = "TOOL", AppXMLURL = "http://h/TOOL.xml", IsRequiredApp = false },
                },
            });
            var packages = Fake<IApplicationDLProcessService>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["CreateAppXMLDLFolder"] = a => true,
                ["CreateAppModuleDLFolder"] = a => true,
                ["GetSrcDstForAppXML"] = a =>
                {
                    a[2] = ((IAppDownloadInfo)a[0]).AppXMLURL;
                    a[3] = "/dl/APP_XML/" + ((IAppDownloadInfo)a[0]).AppID + ".xml";
                    return true;
                },
                ["ExecuteObtainFile"] = a => (string)a[0] != failingDownload,
                ["ApplicationXMLParse"] = a => true,
                ["GetAppModuleDLInfo"] = a =>
                {
                    // Gives every package the same module URL and version.
                    a[1] = "http://h/module.exe";
                    a[2] = "1.0";
                    return true;
                },
                ["GetSrcDstForAppModule"] = a =>
                {
                    a[2] = "http://h/" + ((IAppDownloadInfo)a[0]).AppID + ".exe";
                    a[3] = "/dl/APP_MODULE/" + ((IAppDownloadInfo)a[0]).AppID + ".exe";
                    return true;
                },
                ["ExecuteApplicationUnZip"] = a => ((string)a[0]).Replace(".exe", string.Empty),
            });

            return new OnlineProcessUseCase(new object[] { latest, packages });
        }

        [Fact]
        public void OnlyARequiredPackageThatFailsFailsTheCommonDownload()
        {
            // Only TOOL's XML download fails; TOOL is optional, so the run still completes.
            Assert.Equal(DownloadSetupResult.Completed, RunCommonDownload(failingDownload: "http://h/TOOL.xml"));
            var unzipped = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly();
            // TOOL stopped before its unzip, so only DRV is recorded in the shared store.
            Assert.Equal(new[] { "DRV" }, unzipped.Select(p => p.AppID));

            // This time the failure is in DRV's module download, and because DRV is required the
            // whole run fails.
            Assert.Equal(DownloadSetupResult.Error, RunCommonDownload(failingDownload: "http://h/DRV.exe"));
            // Leaves the shared stores empty for the next test class.
            StorageFactory.Cleanup();
        }

        [Fact]
        public void ACancelWithNoRunInProgressFailsOnlyTheNextParse()
        {
            var useCase = CommonDownload(failingDownload: null);
            // Cancels before any run has started.
            useCase.CancelProcess();

            // The first fetch after the cancel fails, and the one after it completes, so the
            // cancel is used up by a single fetch.
            Assert.Equal(DownloadSetupResult.Error, useCase.ExecuteOnlyLatestDLAndParse(LatestType.Common));
            Assert.Equal(DownloadSetupResult.Completed, useCase.ExecuteOnlyLatestDLAndParse(LatestType.Common));
            StorageFactory.Cleanup();
        }
    }
}
