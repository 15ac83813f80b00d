/*
 * Runs the preparation screens (welcome, common download, consent, EULA, ESP install and location
 * induction) inside a Job whose world text, served files and registry are set up by the helpers
 * below. ServeCommonList writes the latest list, each app's XML and a zipped package to the paths
 * Served gives. StoreSendDetails and StoreUnpackedEsp put into shared storage what the download
 * would otherwise provide. ConsentRegistry and EulaBesideTheProgram create and remove a registry
 * key or folder around a test through using blocks. Each test then checks the last navigation,
 * popups, message boxes, files the job writes into its world folder and shared storage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.ESetup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;
using Selnevel.IJ.ESetup.Route;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The preparation jobs (J8-J14), from their first screen down to the stand-ins.
    /// </summary>
    public class PreparationJobTests
    {
        [Fact]
        public void WelcomeRegistersTheFirewallExceptionLoadsTheDevicesAndGoesToTheCommonDownload()
        {
            using (var job = new Job())
            {
                var welcome = job.Show<WelcomeViewModel>(typeof(WelcomeRouteNavigator), typeof(ESetupMyPreparationUseCase));

                // Going on from the welcome screen performs the firewall registration and device
                // loading checked below.
                welcome.InnerGotoNextCommand.Execute(null);

                Assert.Equal("CommonProductsDLViewModel", job.Window.LastNavigation);
                // The job records the firewall registration in firewall.txt in its world folder,
                // so a non-empty file shows the registration ran.
                Assert.True(File.Exists(job.WorldPath("firewall.txt")));
                Assert.NotEmpty(File.ReadAllText(job.WorldPath("firewall.txt")));
                // Single proves that exactly one device info was stored. Its residences must not
                // be empty.
                var devices = StorageFactory.GetSharedInstanceAsReadOnly<IESetupDeviceInfo>().ListAllAsReadOnly().Single();
                Assert.NotEmpty(devices.Residences);
            }
        }

        [Fact]
        public void TheCommonDownloadUnpacksThePackagesForThisLanguageAndOSAndGoesToTheEula()
        {
            using (var job = new Job())
            {
                // Only E001 is expected to be unpacked: E002 is listed for another language, and
                // E003 for OS 99.0, a version the run does not report.
                ServeCommonList(job, App("E001", "JP", "6.1"), App("E002", "FR", "6.1"), App("E003", "EN", "99.0"));

                var download = job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));

                // Here the ESP and so the send-details file are never fetched (see ServeCommonList).
                Assert.Equal("EulaViewModel", job.Window.LastNavigation);
                var unpacked = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly().Single();
                // The version 1.10 comes from the record's ver attribute in the app XML that
                // ServeCommonList writes.
                Assert.Equal(("E001", "1.10"), (unpacked.AppID, unpacked.AppVer));
                // package.txt was zipped by ServeCommonList, so finding it in AppFileFullPath
                // shows the package was extracted there.
                Assert.True(File.Exists(Path.Combine(unpacked.AppFileFullPath, "package.txt")));
                Assert.False(download.IsMarquee);
                // When finished, the progress has stopped its marquee and counted every step.
                Assert.Equal(download.TotalProcessCount, download.CurrentProcessCount);
            }
        }

        [Fact]
        public void AFailedCommonDownloadShowsTheErrorPopupFromWhichExitCloses()
        {
            // No internet in the world makes the common download fail before any navigation.
            using (var job = new Job("[pc]\ninternet = 0\n"))
            {
                var download = job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Equal(PopupType.CommonDownloadError, Assert.Single(job.Window.Popups));
                Assert.Empty(job.Window.Navigations);
                // Exiting from the error popup closes the window without a reboot.
                // ClosedWithReboot is false here, not null.
                download.ExitSetupCommand.Execute(null);
                Assert.False(job.Window.ClosedWithReboot);
            }
        }

        [Fact]
        public void CancelingTheCommonDownloadStopsItAndShowsTheErrorPopup()
        {
            // A rate of 300 bytes per second keeps the download running long enough to be canceled
            // 500 ms later.
            using (var job = new Job("[network]\nbytes_per_second = 300\n"))
            {
                ServeCommonList(job, App("E001", "JP", "6.1"));
                // Create plus a task lets the test send Cancel while OnNavigatedAsync is still
                // running.
                var download = job.Create<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));

                var running = Task.Run(() => download.OnNavigatedAsync());
                Thread.Sleep(500);
                download.CancelCommand.Execute(null);

                // Cancelling must let the download end within 20 seconds with the same error popup
                // as a failure.
                Assert.True(running.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(PopupType.CommonDownloadError, Assert.Single(job.Window.Popups));
                Assert.Empty(job.Window.Navigations);
                // A cancelled download leaves no unpacked app in storage.
                Assert.Empty(StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly());
            }
        }

        [Fact]
        public void AProxyAskingForCredentialsGetsWhatTheUserTypesAndTheDownloadGoesOnAndKeepsThem()
        {
            // The [proxy] section makes the proxy demand these credentials. The [proxy_dialog]
            // section gives the dialog's answers, and save = 1 keeps them, which is why
            // credentials.txt holds the user name.
            using (var job = new Job("[proxy]\nuser = alice\npassword = s3cret\n\n[proxy_dialog]\nuser = alice\npassword = s3cret\nsave = 1\n"))
            {
                ServeCommonList(job, App("E001", "JP", "6.1"));

                job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Equal("EulaViewModel", job.Window.LastNavigation);
                Assert.Single(StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly());
                Assert.Contains("alice", File.ReadAllText(job.WorldPath("credentials.txt")));
            }
        }

        [Fact]
        public void AProxyWhoseDialogTheUserCancelsFailsTheDownload()
        {
            // Without a [proxy_dialog] section the dialog is cancelled. dialogs.log starting with
            // "proxy" shows the dialog was shown first.
            using (var job = new Job("[proxy]\nuser = alice\npassword = s3cret\n"))
            {
                ServeCommonList(job, App("E001", "JP", "6.1"));

                job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Equal(PopupType.CommonDownloadError, Assert.Single(job.Window.Popups));
                Assert.StartsWith("proxy", File.ReadAllText(job.WorldPath("dialogs.log")));
            }
        }

        [Fact]
        public void AfterTheDownloadTheConsentScreenStoresTheChosenAgreementsOpensItsLinksAndGoesToTheEspInstall()
        {
            using (var job = new Job())
            using (new ConsentRegistry())
            {
                job.UseCulture("ja-JP");
                StoreSendDetails(job);
                // No apps are listed; the stored send-details are what lead the download to the
                // consent screen.
                ServeCommonList(job);
                job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));
                Assert.Equal("SendingInfoDetailsViewModel", job.Window.LastNavigation);

                var consent = job.Show<SendingInfoDetailsViewModel>(typeof(SendingInfoDetailsRouteNavigator), typeof(ESetupMyPreparationUseCase));
                // Checking all and then clearing analysis clears IsCheckedAll, while the EULA and
                // service boxes stay checked.
                consent.IsCheckedAll = true;
                consent.IsCheckedAnalysisAgree = false;
                Assert.Equal((false, true, true), (consent.IsCheckedAll, consent.IsCheckedEULAAgree, consent.IsCheckedServiceAgree));
                // The service detail link opens the _ww address from SendDetails.xml, as this
                // culture is not Chinese.
                consent.OpenDetailServiceCommand.Execute(null);
                consent.NextButtonCommand.Execute(null);

                Assert.Equal("EspInstallViewModel", job.Window.LastNavigation);
                Assert.Equal("https://manual.example/privacy/service_detail_ww.html", string.Join("\n", job.Browsed()));
                // SERVICE is 1 and ANALYSIS is 0 from the boxes; VERSION is 3, the version element
                // of the stored SendDetails.xml.
                Assert.Equal((1, 0, 3), ConsentRegistry.Read("SERVICE", "ANALYSIS", "VERSION"));
            }
        }

        [Fact]
        public void InChinaTheChineseConsentScreenShowsWithTheChineseLinks()
        {
            using (var job = new Job())
            {
                // With zh-CN the download leads to the Chinese consent screen, whose links are the
                // _cn addresses.
                job.UseCulture("zh-CN");
                StoreSendDetails(job);
                ServeCommonList(job);
                job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));
                Assert.Equal("SendingInfoDetailsForCNViewModel", job.Window.LastNavigation);

                var consent = job.Show<SendingInfoDetailsForCNViewModel>(typeof(SendingInfoDetailsRouteNavigator), typeof(ESetupMyPreparationUseCase));
                consent.OpenPrivacyPolicyCommand.Execute(null);

                Assert.Equal("https://manual.example/privacy/privacy_policy_cn.html", string.Join("\n", job.Browsed()));
            }
        }

        [Fact]
        public void InKoreaTheAgeIsAskedFirstAndAYoungerUserGoesToTheEulaWithoutConsent()
        {
            using (var job = new Job())
            using (new ConsentRegistry())
            {
                job.UseCulture("ko-KR");
                StoreSendDetails(job);
                ServeCommonList(job);
                // No to the age question marks the user as younger. The screen then skips consent
                // and goes to the EULA.
                job.Window.Answers.Enqueue(MessageBoxReturnType.No);

                job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Equal(MessageBoxType.AskAgeForSendingInformation, Assert.Single(job.Window.MessageBoxes));
                Assert.Equal("EulaViewModel", job.Window.LastNavigation);
                // Read only succeeds when the key and all three values exist, so the screen wrote
                // zeros rather than leaving them out.
                Assert.Equal((0, 0, 0), ConsentRegistry.Read("VERIFY_AGE_OVER14", "SERVICE", "ANALYSIS"));
            }
        }

        [Fact]
        public void InARegionWithoutTheEspNoConsentIsAskedAndTheEulaFollows()
        {
            // With UA listed as a region without the ESP, a uk-UA run skips consent.
            using (var job = new Job(dictionaries: new JobDictionaries { ESPNotSupportRegionList = new List<string> { "UA" } }))
            {
                job.UseCulture("uk-UA");
                StoreSendDetails(job);
                ServeCommonList(job);

                job.Show<CommonProductsDLViewModel>(typeof(CommonProductsDLRouteNavigator), typeof(ESetupOnlineProcessUseCase), typeof(ESetupMyPreparationUseCase));

                Assert.Equal("EulaViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void TheEulaShowsTheTextOfTheProgramsLanguageAndAgreeGoesToTheLocationCheck()
        {
            // de-DE makes the EULA screen read the de-DE file in Resources\EULA, whose whole text
            // is the string asserted below.
            using (var job = new Job(settings: new JobSettings { ExeLangCultureID = "de-DE" }))
            using (new EulaBesideTheProgram())
            {
                var eula = job.Show<EulaViewModel>(typeof(EulaRouteNavigator), typeof(ESetupMyPreparationUseCase));

                Assert.Equal("EULA (de-DE)\r\n", eula.EulaText);
                eula.AgreeEULACommand.Execute(null);
                Assert.Equal("CheckLocationServiceViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void DisagreeingWithTheEulaAsksAndClosesTheSetupOnlyOnYes()
        {
            using (var job = new Job())
            {
                var eula = job.Show<EulaViewModel>(typeof(EulaRouteNavigator), typeof(ESetupMyPreparationUseCase));
                // Answers are used in order: the first No keeps the window open, and the second
                // Yes closes it.
                job.Window.Answers.Enqueue(MessageBoxReturnType.No);
                job.Window.Answers.Enqueue(MessageBoxReturnType.Yes);

                eula.DisagreeEULACommand.Execute(null);
                // Null means the window has not closed after the first refusal.
                Assert.Null(job.Window.ClosedWithReboot);
                eula.DisagreeEULACommand.Execute(null);

                Assert.Equal(new[] { MessageBoxType.DisagreeEULA, MessageBoxType.DisagreeEULA }, job.Window.MessageBoxes.ToArray());
                Assert.False(job.Window.ClosedWithReboot);
                // Disagreeing never navigates; it only asks and closes.
                Assert.Empty(job.Window.Navigations);
            }
        }

        [Fact]
        public void WithoutAEulaFileForTheLanguageTheScreenShowsNoText()
        {
            // No EULA file exists for xx-XX, so the text is empty rather than a failure.
            using (var job = new Job(settings: new JobSettings { ExeLangCultureID = "xx-XX" }))
            using (new EulaBesideTheProgram())
            {
                var eula = job.Show<EulaViewModel>(typeof(EulaRouteNavigator), typeof(ESetupMyPreparationUseCase));

                Assert.Equal(string.Empty, eula.EulaText);
            }
        }

        [Fact]
        public void WithTheServiceConsentTheSignedEspInstallerInstallsItsPackageIsRecordedAndTheLocationCheckFollows()
        {
            using (var job = new Job())
            using (var consent = new ConsentRegistry())
            {
                // The service consent is written before the screen reads it to choose between
                // install and uninstall.
                consent.Write("SERVICE", 1);
                // The signer name here is the one the install screen accepts; the certificate test
                // uses another name with the same package.
                var setup = StoreUnpackedEsp(job, "Selnevel Inc.");

                job.Show<EspInstallViewModel>(typeof(EspInstallRouteNavigator), typeof(ESetupMyPreparationUseCase));

                Assert.Equal("CheckLocationServiceViewModel", job.Window.LastNavigation);
                // The last log line shows the installer was given the Setup.msi beside Setup.exe
                // and ended with 0.
                Assert.EndsWith($" /PAT:E /i:{Path.Combine(Path.GetDirectoryName(setup), "Setup.msi")} => 0", File.ReadAllText(job.WorldPath("installs.log")).Trim());
                // After installing, exactly one installer record is stored, for LESP.
                Assert.Equal("LESP", StorageFactory.GetSharedInstanceAsReadOnly<IInstaller>().ListAllAsReadOnly().Single().AppID);
            }
        }

        [Fact]
        public void WithoutTheServiceConsentTheEspIsUninstalled()
        {
            using (var job = new Job())
            using (new ConsentRegistry())
            {
                // No SERVICE value is written, so the screen uninstalls the ESP with /x instead of
                // installing it.
                StoreUnpackedEsp(job, "Selnevel Inc.");

                job.Show<EspInstallViewModel>(typeof(EspInstallRouteNavigator), typeof(ESetupMyPreparationUseCase));

                Assert.EndsWith(" /x => 0", File.ReadAllText(job.WorldPath("installs.log")).Trim());
                Assert.Equal("CheckLocationServiceViewModel", job.Window.LastNavigation);
            }
        }

        [Fact]
        public void AnEspInstallerSignedBySomeoneElseIsNotRunAndTheCertificateErrorShows()
        {
            using (var job = new Job())
            using (var consent = new ConsentRegistry())
            {
                consent.Write("SERVICE", 1);
                StoreUnpackedEsp(job, "Other Corp.");

                job.Show<EspInstallViewModel>(typeof(EspInstallRouteNavigator), typeof(ESetupMyPreparationUseCase));

                // With another signer the certificate check fails and the screen stops on the
                // popup. installs.log is never created because nothing was run.
                Assert.Equal(PopupType.CertCheckError, Assert.Single(job.Window.Popups));
                Assert.Empty(job.Window.Navigations);
                Assert.False(File.Exists(job.WorldPath("installs.log")));
            }
        }

        [Fact]
        public void TheInductionLeadsToTheManualWhileLocationIsDeniedAndToTheKeyCheckOnceAllowed()
        {
            // While location is denied, going on leads to the manual screen.
            using (var job = new Job("[pc]\nlocation_denied = 1\n"))
            {
                var induction = job.Show<InductionLocationServiceViewModel>(typeof(InductionLocationServiceRouteNavigator), typeof(ESetupConnectionUseCase));

                induction.NextButtonCommand.Execute(null);
                Assert.Equal("WebTRLManualWithBackButtonViewModel", job.Window.LastNavigation);

                // Allowing location in the world and going on again from the same view model now
                // leads to the key check.
                File.WriteAllText(job.WorldPath("world.txt"), "[pc]\nlocation_denied = 0\n");
                induction.NextButtonCommand.Execute(null);
                Assert.Equal("WCKeyCheckViewModel", job.Window.LastNavigation);
            }
        }

        /// <summary>
        /// The address the common download fetches the latest list from. ServeCommonList writes the
        /// list to the file that Served maps it to.
        /// </summary>
        private const string CommonListUrl = "https://downloads.example/rmds/ij/ijs/cd/commonapplist_2/msu/win/0/cd_comp.xml";

        /// <summary>
        /// An app of a latest list: its app XML in one language, for one OS version (either
        /// bitness).
        /// </summary>
        private static string App(string appID, string lang, string osVersion) =>
            $@"<app app_id=""{appID}""><cover_lng type=""ml""><lng lng_id=""{lang}"">
                 <app_manage_url>https://downloads.example/rmds/ij/ijs/app/{appID.ToLowerInvariant()}.xml</app_manage_url>
                 <cover_os type=""win""><os><mj_ver>{osVersion}</mj_ver><sp_ver>1</sp_ver><architecture>1</architecture></os>
                   <os><mj_ver>{osVersion}</mj_ver><sp_ver>1</sp_ver><architecture>0</architecture></os></cover_os>
               </lng></cover_lng></app>";

        /// <summary>
        /// Serves the common latest list with these apps, and each app's XML and package. (The
        /// ESP, whatever the list says, is left out here: whether it may be installed is asked of
        /// WMI, which Mono lacks.)
        /// </summary>
        private static void ServeCommonList(Job job, params string[] apps)
        {
            // The list's own cover_os names OS 6.1, 64-bit. app_list is the concatenated App
            // fragments, and empty when none are passed.
            File.WriteAllText(job.Served(CommonListUrl), $@"<?xml version=""1.0"" encoding=""utf-8""?>
<cd_comp><cd_format>1.00</cd_format><cd_doc_id>commonapplist_2</cd_doc_id><cd_ver>1.0.0</cd_ver><cd_type>msu</cd_type>
  <cover_os type=""win""><os><mj_ver>6.1</mj_ver><sp_ver>1</sp_ver><architecture>1</architecture></os></cover_os>
  <app_list>{string.Concat(apps)}</app_list></cd_comp>");
            // Each App fragment begins with `<app app_id="`, which is 13 characters, so
            // Substring(13, 4) gives the ID, such as "E001". IDs must therefore be four characters
            // long.
            foreach (var appID in apps.Select(app => app.Substring(13, 4)))
            {
                // The package address keeps the ID's case. The app XML address is lower-cased to
                // match the app_manage_url that App writes, such as e001.xml.
                var package = $"https://downloads.example/rmds/ij/ijs/app/pkg/{appID}.zip";
                // One record, version 1.10, for OS 6.1 in both bitnesses, for cd_type msu and all
                // models, with a single full download pointing at the package.
                File.WriteAllText(job.Served($"https://downloads.example/rmds/ij/ijs/app/{appID.ToLowerInvariant()}.xml"), $@"<?xml version=""1.0"" encoding=""utf-8""?>
<application_xml app_id=""{appID}""><record_set><record id=""1"" ver=""1.10"">
  <cover_os_set><os><os_ver>6.1</os_ver><lower>1</lower><arch>1</arch></os><os><os_ver>6.1</os_ver><lower>1</lower><arch>0</arch></os></cover_os_set>
  <target_set><target><cd_type_set><cd_type>msu</cd_type></cd_type_set><model_set><model>all</model></model_set></target></target_set>
  <download_set><download id=""full""><url>{package}</url></download></download_set>
</record></record_set></application_xml>");
                // The content folder is packages/E001/E001 under the world folder, holding a
                // package.txt that contains the ID.
                var content = job.WorldPath(Path.Combine("packages", appID, appID));
                Directory.CreateDirectory(content);
                File.WriteAllText(Path.Combine(content, "package.txt"), appID);
                // Zipping the parent folder packages/E001 without its base directory gives entries
                // such as E001/package.txt.
                ZipFile.CreateFromDirectory(Path.GetDirectoryName(content), job.Served(package), CompressionLevel.Fastest, false);
            }
        }

        /// <summary>
        /// Stores the send-details (privacy) information that the common download gives: here the
        /// download asks WMI, which Mono lacks, whether the ESP may be installed, and fetches
        /// nothing.
        /// </summary>
        private static void StoreSendDetails(Job job)
        {
            // The file lives in the world folder; its version 3 is what the consent test reads
            // back as VERSION.
            var file = job.WorldPath("SendDetails.xml");
            File.WriteAllText(file, @"<privacy_policy><version>3</version>
  <service_detail_ww>https://manual.example/privacy/service_detail_ww.html</service_detail_ww>
  <analysis_detail_ww>https://manual.example/privacy/analysis_detail_ww.html</analysis_detail_ww>
  <privacy_policy_ww>https://manual.example/privacy/privacy_policy_ww.html</privacy_policy_ww>
  <service_detail_cn>https://manual.example/privacy/service_detail_cn.html</service_detail_cn>
  <analysis_detail_cn>https://manual.example/privacy/analysis_detail_cn.html</analysis_detail_cn>
  <privacy_policy_cn>https://manual.example/privacy/privacy_policy_cn.html</privacy_policy_cn></privacy_policy>");
            // Adding it to shared storage is what the download would do after fetching it. The
            // consent screens take their links from it.
            StorageFactory.GetSharedInstance<ISendDetailsXMLInfo>().Add(new SendDetailsXMLInfo(file));
        }

        /// <summary>
        /// Unpacks the stand-in server's ESP package (whose installers are the stand-in Setup.exe)
        /// where the common download puts it, as the download here leaves the ESP out (see
        /// ServeCommonList), and has signer sign its installer. Gives the installer the job runs.
        /// </summary>
        private static string StoreUnpackedEsp(Job job, string signer)
        {
            // Needs LD_LIBRARY_PATH to list a directory holding libcnwhdl.so; First throws if none
            // does. The server tree is reached from that directory's parent.
            var lib = Environment.GetEnvironmentVariable("LD_LIBRARY_PATH").Split(':').First(dir => File.Exists(Path.Combine(dir, "libcnwhdl.so")));
            ZipFile.ExtractToDirectory(Path.Combine(lib, "..", "server", "downloads.example", "rmds", "ij", "ijs", "app", "pkg", "LESP.zip"), job.WorldPath("LESP"));
            var esp = job.WorldPath(Path.Combine("LESP", "ESP"));
            // Registered as LESP version 5.1.0 at the ESP folder, where the install screen looks
            // for it.
            StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo("LESP", esp, "5.1.0"));
            // The installer's folder follows the process's bitness, 64bit or 32bit.
            var setup = Path.Combine(esp, Environment.Is64BitProcess ? "64bit" : "32bit", "Installer", "Setup.exe");
            using (var sha = SHA256.Create())
            {
                // The lowercase hex SHA-256 of the installer's bytes, which the job matches
                // against the signature section.
                var digest = string.Concat(sha.ComputeHash(File.ReadAllBytes(setup)).Select(b => b.ToString("x2")));
                // The leading newline keeps the [signature] section off the end of whatever
                // world.txt last held. The section pairs the digest with the signer name.
                File.AppendAllText(job.WorldPath("world.txt"), $"\n[signature]\nsha256 = {digest}\nsigner = {signer}\n");
            }

            // Returned so the test can derive the Setup.msi path beside it.
            return setup;
        }

        /// <summary>
        /// The user's consent key (HKCU), absent while a test runs and removed after it.
        /// </summary>
        private sealed class ConsentRegistry : IDisposable
        {
            /// <summary>
            /// Calling Dispose at construction removes any consent key left over, so each test
            /// starts without one.
            /// </summary>
            public ConsentRegistry() => this.Dispose();

            /// <summary>The DWORD values of the consent key.</summary>
            public static (int, int, int) Read(string first, string second, string third)
            {
                // OpenSubKey gives null when the key is absent, and a missing value casts from
                // null. Either way Read throws instead of returning zeros.
                using (var key = Registry.CurrentUser.OpenSubKey(CoreConstants.RegistryKeyForSendInfoAgree))
                {
                    return ((int)key.GetValue(first), (int)key.GetValue(second), (int)key.GetValue(third));
                }
            }

            /// <summary>Sets a DWORD value of the consent key.</summary>
            public void Write(string name, int value)
            {
                // CreateSubKey opens the key or creates it, so Write works whether or not the
                // screen has written anything yet.
                using (var key = Registry.CurrentUser.CreateSubKey(CoreConstants.RegistryKeyForSendInfoAgree))
                {
                    key.SetValue(name, value, RegistryValueKind.DWord);
                }
            }

            /// <summary>
            /// Passing false stops DeleteSubKeyTree from throwing when the key is absent, which the
            /// constructor relies on.
            /// </summary>
            public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(CoreConstants.RegistryKeyForSendInfoAgree, false);
        }

        /// <summary>
        /// The program's Resources\EULA beside the process's main module, where the EULA screen
        /// reads it: beside the test host on Windows; under Mono the main module is mono itself,
        /// so the shipped files are put beside it while the test runs.
        /// </summary>
        private sealed class EulaBesideTheProgram : IDisposable
        {
            /// <summary>
            /// The Resources folder this object made, or null when it already existed. Only a
            /// folder it made is deleted.
            /// </summary>
            private readonly string created;

            public EulaBesideTheProgram()
            {
                var resources = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources");
                var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "EULA");
                // An existing Resources folder is used as it is, and nothing is copied into it.
                if (!Directory.Exists(resources))
                {
                    this.created = resources;
                    Directory.CreateDirectory(Path.Combine(resources, "EULA"));
                    // Every shipped EULA file is copied, one per language, such as the de-DE file
                    // the EULA test reads.
                    foreach (var file in Directory.GetFiles(shipped))
                    {
                        File.Copy(file, Path.Combine(resources, "EULA", Path.GetFileName(file)));
                    }
                }
            }

            public void Dispose()
            {
                // Only the Resources tree made by the constructor is removed, with all its files.
                if (this.created != null)
                {
                    Directory.Delete(this.created, true);
                }
            }
        }
    }
}
