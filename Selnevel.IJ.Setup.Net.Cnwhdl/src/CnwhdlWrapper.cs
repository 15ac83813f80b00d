/*
 * Wraps the native download library, choosing the 32-bit or 64-bit entry point by process bitness
 * on every call. A caller creates an instance, may set proxy credentials and a protocol setting,
 * starts a download with a collection-changed handler, and finally destroys the instance.
 * Credential strings are copied to unmanaged memory and kept in a static table keyed by instance,
 * so DestroyInstance can free them. Native progress callbacks become managed records appended to
 * one observable collection, whose CollectionChanged event reaches the caller's handler.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwhdl.Properties;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.Setup.Net.Cnwhdl
{
    public class CnwhdlWrapper : DllWrapperBase, ICnwhdlWrapper
    {
        /// <summary>
        /// Serializes the appends to the progress collection that the native callback makes.
        /// </summary>
        private readonly object _syncObject = new object();

        /// <summary>
        /// Holds the delegate so the garbage collector cannot collect it while native code still
        /// holds its function pointer.
        /// </summary>
        private CnwhdlMethod.DownloadStateInfoCallback _dl;
        private IntPtr _callbackPtr;
        /// <summary>
        /// Once allocated, this handle marks the callback as set up, so later StartDownload calls
        /// reuse the same function pointer.
        /// </summary>
        private GCHandle _gcCallback;

        /// <summary>
        /// Progress from every download started through this wrapper object lands here, so each
        /// handler added by StartDownload sees events from all of them.
        /// </summary>
        private readonly ObservableCollection<ICnwhdlDownloadStateInfo>
            _downloadStateInfoStore =
                new ObservableCollection<ICnwhdlDownloadStateInfo>();

        /// <summary>
        /// Static, so it is shared by all wrapper objects, and keyed by the native instance handle.
        /// </summary>
        private static readonly Dictionary<IntPtr, CnwhdlMethod.TagProxyCredential> CredentialsStructurePtrDictionary = new Dictionary<IntPtr, CnwhdlMethod.TagProxyCredential>();

        private static readonly object CredentialsLock = new object();

        public IntPtr CreateInstance()
        {
            if (Environment.Is64BitProcess)
                return NativeMethods.CNWHDL_CreateInstance64();
            return NativeMethods.CNWHDL_CreateInstance();
        }

        public void DestroyInstance(IntPtr instance)
        {
            CnwhdlMethod.TagProxyCredential tagProxyCredential;
            bool found;
            // TryGetValue and Remove run under one lock, so for a given instance only one caller
            // gets the entry and frees its strings.
            lock (CredentialsLock)
            {
                found = CredentialsStructurePtrDictionary.TryGetValue(instance, out tagProxyCredential);
                if (found)
                    CredentialsStructurePtrDictionary.Remove(instance);
            }
            if (found)
            {
                Marshal.FreeHGlobal(tagProxyCredential.Username);
                Marshal.FreeHGlobal(tagProxyCredential.Password);
            }

            // Credential memory is freed before the native instance is destroyed.
            if (Environment.Is64BitProcess)
                NativeMethods.CNWHDL_DestroyInstance64(instance);
            else
                NativeMethods.CNWHDL_DestroyInstance(instance);
        }

        public CnwhdlError SetCredential(IntPtr instance, string username, string password)
        {
            var tagProxyCredential = new CnwhdlMethod.TagProxyCredential();
            // StringToHGlobalUni returns IntPtr.Zero for a null string, and FreeHGlobal on zero
            // does nothing.
            tagProxyCredential.Username = Marshal.StringToHGlobalUni(username);
            tagProxyCredential.Password = Marshal.StringToHGlobalUni(password);

            lock (CredentialsLock)
            {
                // Add throws ArgumentException if this instance already has credentials, so the
                // native call is then skipped; each instance takes one SetCredential before
                // DestroyInstance.
                CredentialsStructurePtrDictionary.Add(instance, tagProxyCredential);
            }

            // The struct is passed by value, but its pointers stay valid in native code until
            // DestroyInstance frees them.
            if (Environment.Is64BitProcess)
                return NativeMethods.CNWHDL_SetCredential64(instance, tagProxyCredential);
            return NativeMethods.CNWHDL_SetCredential(instance, tagProxyCredential);
        }

        public CnwhdlError SetSecureProtocol(IntPtr instance, ulong secureProtocolSetting)
        {
            if (Environment.Is64BitProcess)
                return NativeMethods.CNWHDL_SetSecureProtocol64(instance, secureProtocolSetting);
            return NativeMethods.CNWHDL_SetSecureProtocol(instance, secureProtocolSetting);
        }

        public CnwhdlError StartDownload(IntPtr instance, string userAgent, string url, string outputPath, NotifyCollectionChangedEventHandler eh)
        {
            // A null handler returns the parameter error before anything is subscribed or started.
            if (eh == null)
            {
                return CnwhdlError.CNWHDL_ERROR_CODE_PARAM;
            }
            // The handler is subscribed before the native start, so callbacks that arrive right
            // away still reach it.
            GetDownloadStateInfo().CollectionChanged += eh;
            if (!_gcCallback.IsAllocated)
            {
                // Runs only on the first StartDownload; the delegate, its handle and its pointer
                // are then reused for every download.
                _dl = CallbackDownloadStateInfo;
                _gcCallback = GCHandle.Alloc(_dl);
                _callbackPtr = Marshal.GetFunctionPointerForDelegate(_dl);
            }

            if (Environment.Is64BitProcess)
                return NativeMethods.CNWHDL_StartDownload64(instance, IntPtr.Zero, userAgent, url, outputPath, _callbackPtr);
            return NativeMethods.CNWHDL_StartDownload(instance, IntPtr.Zero, userAgent, url, outputPath, _callbackPtr);
        }

        public CnwhdlError CancelDownload(IntPtr instance)
        {
            if (Environment.Is64BitProcess)
                return NativeMethods.CNWHDL_CancelDownload64(instance);
            return NativeMethods.CNWHDL_CancelDownload(instance);
        }

        private ObservableCollection<ICnwhdlDownloadStateInfo> GetDownloadStateInfo()
        {
            return _downloadStateInfoStore;
        }

        /// <summary>
        /// Called from native code; CollectionChanged handlers run synchronously on that thread
        /// while the lock is held.
        /// </summary>
        private void CallbackDownloadStateInfo(CnwhdlMethod.TagDownloadStateInfo downloadStateInfo)
        {
            lock (_syncObject)
            {
                GetDownloadStateInfo().Add(ConvertDownloadState(downloadStateInfo));
            }
        }

        /// <summary>
        /// Copies every field except LibCallerInstance into a managed record.
        /// </summary>
        private static CnwhdlDownloadStateInfo ConvertDownloadState(
            CnwhdlMethod.TagDownloadStateInfo downloadStateInfo)
        {
            return new CnwhdlDownloadStateInfo
            {
                Instance = downloadStateInfo.Instance,
                CurrentSize = downloadStateInfo.CurrentSize,
                TotalSize = downloadStateInfo.TotalSize,
                DownloadState = downloadStateInfo.DownloadState,
            };
        }

        /// <summary>
        /// Plain mutable record handed to subscribers through the collection.
        /// </summary>
        internal class CnwhdlDownloadStateInfo : ICnwhdlDownloadStateInfo
        {
            public IntPtr Instance { get; set; }
            public ulong CurrentSize { get; set; }
            public ulong TotalSize { get; set; }
            public CnwhdlDownloadState DownloadState { get; set; }
        }
    }
}
