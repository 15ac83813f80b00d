/*
 * Runs the EP DownloadHandler against a fake download library that reports its final state through
 * the callback inside StartDownload, before that call returns. The tests map each final state to a
 * DownloadResult and check that a failed start gives OtherError. They also count DestroyInstance
 * calls to show that the library instance is freed exactly once on every path. The same fake
 * serves as the application information source, so the handler gets both dependencies from one
 * object.
 */
using System;
using System.Collections.Specialized;
using Selnevel.EP.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The EP downloads (Latest.xml, application modules) end in the result the download library
    /// reports last; the callers retry, ask for a proxy or stop by it.
    /// </summary>
    public class EPDownloadHandlerTests
    {
        /// <summary>
        /// Carries one progress report; its two sizes are equal, as for a finished download.
        /// </summary>
        private sealed class State : ICnwhdlDownloadStateInfo
        {
            public IntPtr Instance { get; set; }

            public ulong CurrentSize { get; set; }

            public ulong TotalSize { get; set; }

            public CnwhdlDownloadState DownloadState { get; set; }
        }

        /// <summary>
        /// Reports the final state at once, as the library does for a download that ends quickly.
        /// </summary>
        private sealed class Library : ICnwhdlWrapper, IGetApplicationUniqueInfoHandler
        {
            /// <summary>
            /// Returned from StartDownload; the final state is reported only when this is success.
            /// </summary>
            public CnwhdlError StartResult { get; set; }

            public CnwhdlDownloadState FinalState { get; set; }

            /// <summary>
            /// Counted so the tests can check that the handler freed the instance it created
            /// exactly once.
            /// </summary>
            public int Destroyed { get; private set; }

            /// <summary>
            /// A fixed non-zero handle; the reported state carries the same handle back.
            /// </summary>
            public IntPtr CreateInstance() => new IntPtr(42);

            public void DestroyInstance(IntPtr instance) => this.Destroyed++;

            public CnwhdlError SetCredential(IntPtr instance, string username, string password) => CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS;

            public CnwhdlError SetSecureProtocol(IntPtr instance, ulong secureProtocolSetting) => CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS;

            public CnwhdlError StartDownload(IntPtr instance, string userAgent, string url, string outputPath, NotifyCollectionChangedEventHandler eh)
            {
                if (this.StartResult == CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS)
                {
                    var state = new State { Instance = instance, CurrentSize = 10, TotalSize = 10, DownloadState = this.FinalState };
                    // Raised synchronously as an Add change, so the handler has already seen the
                    // final state by the time StartDownload returns.
                    eh(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, state));
                }

                return this.StartResult;
            }

            public CnwhdlError CancelDownload(IntPtr instance) => CnwhdlError.CNWHDL_ERROR_CODE_SUCCESS;

            /// <summary>
            /// Fixed answers for the application information side: a set user agent, and an empty
            /// proxy name, empty dialog texts and a zero window handle.
            /// </summary>
            public string GetApplicationUserAgent() => "ESetup";

            public string GetApplicationProxyName() => string.Empty;

            public void GetProxyDialogMessages(out string title, out string description) => title = description = string.Empty;

            public IntPtr GetWindowHandle() => IntPtr.Zero;
        }

        /// <summary>
        /// A network error has no result of its own and becomes OtherError, while proxy and timeout
        /// errors keep distinct results.
        /// </summary>
        [Theory]
        [InlineData(CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_COMPLETE, DownloadResult.Success)]
        [InlineData(CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_CANCELED, DownloadResult.Cancel)]
        [InlineData(CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_PROXY, DownloadResult.ProxyError)]
        [InlineData(CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_TIMEOUT, DownloadResult.TimeoutError)]
        [InlineData(CnwhdlDownloadState.CNWHDL_DOWNLOAD_STATE_ERR_NETWORK, DownloadResult.OtherError)]
        public void Result_FollowsTheLastReportedState(CnwhdlDownloadState finalState, DownloadResult expected)
        {
            var library = new Library { FinalState = finalState };

            // The fake is passed both as the library wrapper and as the application information
            // source.
            var result = new DownloadHandler(library, library).ExecuteDownload("http://dl/latest.xml", "latest.xml", null);

            Assert.Equal(expected, result);
            // The instance is freed after a finished download, whatever its final state.
            Assert.Equal(1, library.Destroyed);
        }

        [Fact]
        public void DownloadThatDoesNotStart_FailsAndFreesTheInstance()
        {
            // A start error means no state is ever reported; the handler must still fail and free
            // the instance.
            var library = new Library { StartResult = CnwhdlError.CNWHDL_ERROR_CODE_PARAM };

            Assert.Equal(DownloadResult.OtherError, new DownloadHandler(library, library).ExecuteDownload("http://dl/latest.xml", "latest.xml", null));
            Assert.Equal(1, library.Destroyed);
        }
    }
}
