/*
 * Decides whether every existing installer file in a list carries a valid Authenticode signature
 * whose signing certificate has an allowed display name. The public check copies a
 * WINTRUST_FILE_INFO into unmanaged memory, points a WINTRUST_DATA at it and asks WinVerifyTrust
 * to verify while keeping its state. That state handle then feeds the chain of WTHelper calls that
 * reaches the signer's certificate. The certificate's simple display name is read through
 * CertGetNameStringW and compared with the allow list. Each verify call is paired with a close
 * call on the same WINTRUST_DATA, so the state is released before the unmanaged buffer is freed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// Signature Certificate Check Handler
    /// </summary>
    public class ESetupFileCertCheckHandler
    {
        /// <summary>
        /// Action identifier passed to every WinVerifyTrust call; it selects the generic
        /// Authenticode verification policy, and the verify and close calls must use the same
        /// value.
        /// </summary>
        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        /// <summary>
        /// Display names accepted for the signing certificate; matching is on the whole string and
        /// ignores case, so a name that merely contains an entry does not pass.
        /// </summary>
        private static IReadOnlyList<string> certDisplayNameAllowList = new List<string>() { "Selnevel Inc." };

        /// <summary>
        /// Suppresses any user interface during verification.
        /// </summary>
        private const uint WTD_UI_NONE = 2;
        /// <summary>
        /// Requests no certificate revocation checking.
        /// </summary>
        private const uint WTD_REVOKE_NONE = 0;
        /// <summary>
        /// Tells WinVerifyTrust that PInfoStruct points to a WINTRUST_FILE_INFO.
        /// </summary>
        private const uint WTD_CHOICE_FILE = 1;

        /// <summary>
        /// VERIFY keeps the verification state in HWVTStateData so the signer chain can be read
        /// afterwards; CLOSE releases that state.
        /// </summary>
        private const uint WTD_STATEACTION_VERIFY = 0x00000001;
        private const uint WTD_STATEACTION_CLOSE = 0x00000002;

        /// <summary>
        /// Requests the certificate's simple display name from CertGetNameStringW.
        /// </summary>
        private const uint CERT_NAME_SIMPLE_DISPLAY_TYPE = 4;

        /// <summary>
        /// WVTDATA structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_DATA
        {
            /// <summary>
            /// Field order and types follow the native structure under sequential layout; CbStruct
            /// must hold the marshalled size, and every field not set by the caller stays zero.
            /// </summary>
            public uint CbStruct;
            public IntPtr PPolicyCallbackData;
            public IntPtr PSIPClientData;
            public uint DwUIChoice;
            public uint FdwRevocationChecks;
            public uint DwUnionChoice;
            public IntPtr PInfoStruct;
            public uint DwStateAction;
            public IntPtr HWVTStateData;
            public IntPtr PwszURLReference;
            public uint DwProvFlags;
            public uint DwUIContext;
            public IntPtr PSignatureSettings;
        }

        /// <summary>
        /// WINTRUST_FILE_INFO structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            /// <summary>
            /// CbStruct is set to the marshalled size; the path is marshalled as a UTF-16 string
            /// pointer, and HFile stays zero so the file is opened by its path.
            /// </summary>
            public uint CbStruct;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String PcwszFilePath;
            public IntPtr HFile;
            public IntPtr PgKnownSubject;
        }

        /// <summary>
        /// CRYPT_PROVIDER_CERT structure
        /// </summary>
        private struct CRYPT_PROVIDER_CERT
        {
            /// <summary>
            /// Read from the pointer that WTHelperGetProvCertFromChain returns; only PCert, the
            /// certificate context, is used afterwards.
            /// </summary>
            public uint CbStruct;
            public IntPtr PCert;
            public bool FCommercial;
            public bool FTrustedRoot;
        }

        /// <summary>
        /// WinVerifyTrust
        /// </summary>
        /// <param name="hwnd">handle</param>
        /// <param name="pgActionID">Action => WINTRUST_ACTION_GENERIC_VERIFY_V2</param>
        /// <param name="pWVTData">WINTRUST_DATA</param>
        /// <returns>result</returns>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode, EntryPoint = "WinVerifyTrust", SetLastError = true)]
        static extern uint
                   WinVerifyTrust(
                       IntPtr hwnd,
                       [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID,
                       ref WINTRUST_DATA pWVTData);

        /// <summary>
        /// WTHelperProvDataFromStateData
        /// </summary>
        /// <param name="hStateData">pointer to private data</param>
        /// <returns>A pointer to a CRYPT_PROVIDER_DATA structure.</returns>
        [DllImport("wintrust.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr WTHelperProvDataFromStateData(IntPtr hStateData);

        /// <summary>
        /// WTHelperGetProvSignerFromChain
        /// </summary>
        /// <param name="pProvData">A pointer to a CRYPT_PROVIDER_DATA structure</param>
        /// <param name="idxSigner">The index of the signer supplied in the g_pProvSigners member of the provider private data.</param>
        /// <param name="fCounterSigner">Point to Counter signer</param>
        /// <param name="idxCounterSigner">The index of a countersigner of this signer.</param>
        /// <returns>A pointer to a CRYPT_PROVIDER_DATA structure.</returns>
        [DllImport("wintrust.dll", EntryPoint = "WTHelperGetProvSignerFromChain")]
        private static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, uint idxSigner, bool fCounterSigner, uint idxCounterSigner);

        /// <summary>
        /// WTHelperGetProvCertFromChain
        /// </summary>
        /// <param name="pSgnr">A pointer to a CRYPT_PROVIDER_SGNR structure.</param>
        /// <param name="idxCert">contains the index of the certificate in question.</param>
        /// <returns>A pointer to a CRYPT_PROVIDER_DATA structure.</returns>
        [DllImport("wintrust.dll", EntryPoint = "WTHelperGetProvCertFromChain",  CallingConvention = CallingConvention.Winapi, SetLastError = true)]
        private static extern IntPtr WTHelperGetProvCertFromChain(
                            IntPtr pSgnr,
                            uint idxCert);

        /// <summary>
        /// CertGetNameString
        /// </summary>
        /// <param name="pCertContext">A pointer to the certificate for which the subject or issuer name is obtained.</param>
        /// <param name="dwType">The type of name to obtain.</param>
        /// <param name="dwFlags">Various options are applicable to the determination of the name.</param>
        /// <param name="pvTypePara">Points either to a string that contains an object identifier (OID) defining the name type or to a CERT_NAME_INFO structure object identifier.</param>
        /// <param name="pszNameString">A pointer to a null-terminated string containing the certificate's subject or issuer name.</param>
        /// <param name="cchNameString">The number of characters set in the string.</param>
        /// <returns>Returns the number of characters set into the pszNameString string. This count includes the string's terminating null character.</returns>
        [DllImport("Crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int CertGetNameStringW(
            IntPtr pCertContext,
            uint dwType,
            uint dwFlags,
            IntPtr pvTypePara,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszNameString,
            int cchNameString);

        /// <summary>
        /// Verify File Signature
        /// </summary>
        /// <param name="installerPathList">File path</param>
        /// <returns>True: OK</returns>
        public static bool IsSelnevelCertificate(IList<string> installerPathList)
        {
            // Each path is verified on its own and the first failure returns false at once; paths
            // that do not exist are skipped, so an empty list or a list of only missing files
            // yields true.
            foreach (var filePath in installerPathList)
            {
                if (File.Exists(filePath) == false)
                {
                    continue;
                }

                // The structure carries its own size so the native side can tell which layout it
                // received.
                WINTRUST_FILE_INFO info = new WINTRUST_FILE_INFO()
                {
                    CbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)),
                    PcwszFilePath = filePath,
                };

                // Copy to Global Area
                IntPtr infoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(info));
                // fDeleteOld is false because the buffer was just allocated and holds nothing to
                // release.
                Marshal.StructureToPtr(info, infoPtr, false);

                // All other WINTRUST_DATA fields stay zero, including the state handle that the
                // verify call fills in.
                WINTRUST_DATA data = new WINTRUST_DATA()
                {
                    CbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA)),
                    DwUIChoice = WTD_UI_NONE,
                    FdwRevocationChecks = WTD_REVOKE_NONE,
                    DwUnionChoice = WTD_CHOICE_FILE,
                    PInfoStruct = infoPtr,
                    DwStateAction = WTD_STATEACTION_VERIFY,
                };

                // Verify
                if ((WinVerifyTrust(IntPtr.Zero, WINTRUST_ACTION_GENERIC_VERIFY_V2, ref data) == 0) &&
                    (data.HWVTStateData != IntPtr.Zero) &&
                    IsSelnevelCertSubject(data.HWVTStateData))
                {
                    // Close
                    data.DwStateAction = WTD_STATEACTION_CLOSE;
                    // The close call uses the same data, so WinVerifyTrust can release the state
                    // it kept; infoPtr is freed only after that.
                    WinVerifyTrust(IntPtr.Zero, WINTRUST_ACTION_GENERIC_VERIFY_V2, ref data);
                    Marshal.DestroyStructure(infoPtr, typeof(WINTRUST_FILE_INFO));
                    Marshal.FreeHGlobal(infoPtr);
                }
                else
                {
                    // Close
                    data.DwStateAction = WTD_STATEACTION_CLOSE;
                    // The close also runs on the failure path, because a failed verification or a
                    // rejected certificate can still leave state allocated.
                    WinVerifyTrust(IntPtr.Zero, WINTRUST_ACTION_GENERIC_VERIFY_V2, ref data);
                    Marshal.DestroyStructure(infoPtr, typeof(WINTRUST_FILE_INFO));
                    Marshal.FreeHGlobal(infoPtr);

                    // A single failing file fails the whole list.
                    return false;
                }
            }

            // Reached only when every existing file passed both the signature check and the
            // display-name check.
            return true;
        }

        /// <summary>
        /// Certificate from allow list
        /// </summary>
        /// <param name="hWVTStateData">Pointer to WINTRUST_DATA.HWVTStateData</param>
        /// <returns>True: OK</returns>
        private static bool IsSelnevelCertSubject(IntPtr hWVTStateData)
        {
            // Starts false and turns true only when every pointer along the chain is non-zero and
            // the name matches; any zero pointer ends the check with false.
            var sucess = false;
            // Extract Certificate Subject
            IntPtr provData = WTHelperProvDataFromStateData(hWVTStateData);

            if (provData != IntPtr.Zero)
            {
                // Signer index 0 with fCounterSigner false selects the primary signer, not a
                // countersigner.
                IntPtr provSigner = WTHelperGetProvSignerFromChain(provData, 0, false, 0);

                if (provSigner != IntPtr.Zero)
                {
                    // Certificate index 0 in the signer's chain is the signing certificate itself,
                    // not one of its issuers.
                    IntPtr certPtr = WTHelperGetProvCertFromChain(provSigner, 0);

                    if (certPtr != IntPtr.Zero)
                    {
                        // Copies the native CRYPT_PROVIDER_CERT into the managed structure so
                        // PCert can be read.
                        var structure = Marshal.PtrToStructure<CRYPT_PROVIDER_CERT>(certPtr);
                        var pCert = structure.PCert;

                        if (pCert != IntPtr.Zero)
                        {
                            string crertDisplayName = GetCrertDisplayName(pCert);
                            // Because of OrdinalIgnoreCase, a display name that differs only in
                            // letter case is accepted; the empty string returned for a nameless
                            // certificate never matches.
                            if (certDisplayNameAllowList.Contains(crertDisplayName, StringComparer.OrdinalIgnoreCase))
                            {
                                sucess = true;
                            }
                        }
                    }
                }
            }

            return sucess;
        }

        /// <summary>
        /// Get Crert Display Name
        /// </summary>
        /// <param name="pCertContext">CertContext</param>
        /// <returns>Name</returns>
        private static string GetCrertDisplayName(IntPtr pCertContext)
        {
            // The first call passes a null buffer and zero length, so it only returns the required
            // size in characters, counting the terminating null.
            var size = CertGetNameStringW(pCertContext, CERT_NAME_SIMPLE_DISPLAY_TYPE, 0, IntPtr.Zero, null, 0);

            // A size of 1 is only the terminator, meaning an empty name; a 13-character name gives
            // a size of 14 and a 14-character buffer.
            if (size > 1)
            {
                StringBuilder subjectName = new StringBuilder(size);
                // The second call fills the buffer; the marshaller copies the text back without
                // its terminator.
                CertGetNameStringW(pCertContext, CERT_NAME_SIMPLE_DISPLAY_TYPE, 0, IntPtr.Zero, subjectName, size);
                return subjectName.ToString();
            }

            // An empty string stands for no name, which the allow-list check rejects.
            return string.Empty;
        }
    }
}
