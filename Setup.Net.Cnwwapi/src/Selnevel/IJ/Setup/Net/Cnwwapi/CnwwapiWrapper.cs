/*
 * Wraps a native setup helper library for managed callers. Most public methods pick the 64-bit or
 * 32-bit entry point by Environment.Is64BitProcess, marshal their arguments, and turn the native
 * status into a bool, an error code or out values. Some calls also route by the account type
 * captured at construction and the process-wide CoreConstants.IsAdminAuth flag. The
 * send-info-agree registry key uses HKCU impersonation entry points, and the printer, test-print
 * and create-process helpers choose user-authority or impersonation variants. Variable-size reads
 * use two calls: one learns the size, then the method allocates, calls again, copies out and frees
 * its own unmanaged buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Net.Cnwwapi.Properties;
using Selnevel.IJ.Setup.Core.Properties;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Selnevel.IJ.Setup.Net.Cnwwapi
{
    /// <summary>
    /// This class is user dll wrapper.
    /// </summary>
    public class CnwwapiWrapper : DllWrapperBase, ICnwwapiWrapper
    {
        /// <summary>
        /// Registry value type REG_SZ.
        /// </summary>
        private const uint RegSz = 1;

        /// <summary>
        /// Registry value type REG_DWORD.
        /// </summary>
        private const uint RegDword = 4;

        /// <summary>
        /// Registry value type REG_MULTI_SZ.
        /// </summary>
        private const uint RegMultiSz = 7;

        /// <summary>
        /// Registry value type REG_QWORD.
        /// </summary>
        private const uint RegQword = 11;

        /// <summary>
        /// Account type chosen at construction and never changed. It decides which native entry
        /// point the wrappers call. The printer, test-print and user-authority process wrappers
        /// accept only Standard or Admin. Any other value makes them log and throw
        /// InvalidOperationException.
        /// </summary>
        private readonly LoginUserAccountType _accountType;
        /// <summary>
        /// Constructor of Class.
        /// </summary>
        /// <param name="objectArgs">argument list</param>
        public CnwwapiWrapper(object[] objectArgs)
        {
            // Takes the first element of the argument list that is a boxed LoginUserAccountType.
            // The nullable cast turns a match into a value and a missing match into null, and null
            // falls back to the enum's zero value. Other argument types are ignored, and a second
            // account-type entry is never seen. A null array makes FirstOrDefault throw
            // ArgumentNullException, so callers must pass an array even if it is empty.
            _accountType = objectArgs.FirstOrDefault(obj => obj is LoginUserAccountType) as LoginUserAccountType? ?? 0;
        }

        /// <summary>
        /// CNWWAPI_CreateProcess.
        /// </summary>
        /// <param name="cmdLine">The command line of the application to be executed.</param>
        /// <param name="currentDir">The full path to the current directory for the process.</param>
        /// <param name="exitCode">exit code from wait process.</param>
        /// <param name="waitProcessTimeout">timeout for wait process.0xFFFFFFFF no limit.</param>
        /// <returns>result</returns>
        public CnwwapiError CnwwapiCreateProcess(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            // Every native call in this class comes in two exports, one suffixed 64. The choice is
            // made per call from the running process's bitness, not the OS, so a 32-bit process on
            // 64-bit Windows still uses the unsuffixed export.
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNWWAPI_CreateProcess64(cmdLine, currentDir, out exitCode, waitProcessTimeout);
            }
            return NativeMethods.CNWWAPI_CreateProcess(cmdLine, currentDir, out exitCode, waitProcessTimeout);
        }

        /// <summary>
        /// CNWWAPI_CreateProcessUserAuthority.
        /// </summary>
        /// <param name="cmdLine">The command line of the application to be executed.</param>
        /// <param name="currentDir">The full path to the current directory for the process.</param>
        /// <param name="exitCode">exit code from wait process.</param>
        /// <param name="waitProcessTimeout">timeout for wait process.0xFFFFFFFF no limit.</param>
        /// <returns>result</returns>
        public CnwwapiError CnwwapiCreateProcessUserAuthority(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            // Unlike CnwwapiCreateProcess above, this path depends on the account type and
            // CoreConstants.IsAdminAuth. It throws InvalidOperationException when the account type
            // is neither Standard nor Admin.
            return WrapCreateProcessUserAuthority(cmdLine, currentDir, out exitCode, waitProcessTimeout);
        }

        /// <summary>
        /// Create CNWWAPI_CreateRegKey.
        /// </summary>
        /// <param name="cnwwapiKey">hkey eumn</param>
        /// <param name="subKey">sub key name</param>
        /// <returns>result</returns>
        public bool CnwwapiCreateRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            uint result;
            // Only the send-info-agree key gets account-aware routing; every other key goes
            // straight to CreateRegKey. That key goes through the HKCU impersonation entry point
            // under admin authority, or when the account is anything other than Standard. A
            // Standard without admin authority writes through the ordinary call with the given
            // hive.
            if (subKey == CoreConstants.RegistryKeyForSendInfoAgree)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        result = NativeMethods.CNWWAPI_CreateHKCURegKeyWithImpAuth64(subKey);
                    }
                    else
                    {
                        result = NativeMethods.CNWWAPI_CreateHKCURegKeyWithImpAuth(subKey);
                    }
                }
                else
                {
                    if (_accountType == LoginUserAccountType.Standard)
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_CreateRegKey64(cnwwapiKey, subKey);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_CreateRegKey(cnwwapiKey, subKey);
                        }
                    }
                    else
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_CreateHKCURegKeyWithImpAuth64(subKey);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_CreateHKCURegKeyWithImpAuth(subKey);
                        }
                    }
                }
            }
            else if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_CreateRegKey64(cnwwapiKey, subKey);
            }
            else
            {
                result = NativeMethods.CNWWAPI_CreateRegKey(cnwwapiKey, subKey);
            }

            // The native registry calls return a Win32-style status in which 0 means success. Any
            // nonzero code, such as an access-denied value, collapses to false, and the code
            // itself is discarded.
            if (result != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CNWWAPI_IsExistsRegKey
        /// </summary>
        /// <param name="cnwwapiKey">hkey enum</param>
        /// <param name="subKey">sub key name</param>
        /// <returns>result</returns>
        public bool CnwwapiIsExistsRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            // Uses the same three-way routing as CnwwapiCreateRegKey, so an existence check looks
            // in the same hive that a create or a set for the send-info-agree key would use. The
            // native result is returned directly as the method's bool.
            if (subKey == CoreConstants.RegistryKeyForSendInfoAgree)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_IsExistsHKCURegKeyWithImpAuth64(subKey);
                    }
                    return NativeMethods.CNWWAPI_IsExistsHKCURegKeyWithImpAuth(subKey);
                }
                else
                {
                    if (_accountType == LoginUserAccountType.Standard)
                    {
                        if (Environment.Is64BitProcess)
                        {
                            return NativeMethods.CNWWAPI_IsExistsRegKey64(cnwwapiKey, subKey);
                        }
                        return NativeMethods.CNWWAPI_IsExistsRegKey(cnwwapiKey, subKey);
                    }
                    else
                    {
                        if (Environment.Is64BitProcess)
                        {
                            return NativeMethods.CNWWAPI_IsExistsHKCURegKeyWithImpAuth64(subKey);
                        }
                        return NativeMethods.CNWWAPI_IsExistsHKCURegKeyWithImpAuth(subKey);
                    }
                }

            }
            else
            {
                // For every other sub key, the caller's hive flag is always honoured and there is
                // no account or authority check.
                if (Environment.Is64BitProcess)
                {
                    return NativeMethods.CNWWAPI_IsExistsRegKey64(cnwwapiKey, subKey);
                }
                return NativeMethods.CNWWAPI_IsExistsRegKey(cnwwapiKey, subKey);
            }
        }

        /// <summary>
        /// CNWWAPI_SHSetValue REG_MULTI_SZ
        /// </summary>
        /// <param name="cnwwapiKey">hkey enum</param>
        /// <param name="subKey">sub key name</param>
        /// <param name="entry">entry name</param>
        /// <param name="setValue">set value</param>
        /// <returns>result</returns>
        public bool CnwwapiSetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, string[] setValue)
        {
            // No account-based routing is applied here. Any sub key, including the send-info-agree
            // key, goes through the plain SHSetValue export with the caller's hive.
            uint regType = RegMultiSz;
            // The entries are joined into one UTF-16 string with NUL separators. For example,
            // {"a", "bc"} becomes "a\0bc". A null element becomes an empty segment, so {"a", null,
            // "b"} gives "a\0\0b", and an empty array gives "".
            string multiLineString = string.Join("\0", setValue);
            // Copies the joined string into unmanaged memory owned by this method. The buffer must
            // stay alive until the native call returns and is released right after it.
            IntPtr multiLineValueAsUnicode = Marshal.StringToHGlobalUni(multiLineString);
            // The byte count is the character count times two, because each UTF-16 code unit takes
            // two bytes. For "a\0bc" (4 chars) this gives 8 bytes. The terminator that
            // StringToHGlobalUni appends is not counted.
            uint multiByteSize = (uint)(multiLineString?.Length * 2);
            uint result;

            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_SHSetValue64(cnwwapiKey, subKey, entry, regType, multiLineValueAsUnicode, multiByteSize);
            }
            else
            {
                result = NativeMethods.CNWWAPI_SHSetValue(cnwwapiKey, subKey, entry, regType, multiLineValueAsUnicode, multiByteSize);
            }
            // The buffer is freed whatever the native result was, and before the result is
            // checked, so the failure path below leaves nothing allocated.
            Marshal.FreeHGlobal(multiLineValueAsUnicode);

            if (result != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CNWWAPI_SHSetValue
        /// Support type of T are string, uint, long.
        /// string       = REG_SZ
        /// uint         = REG_DWORD
        /// long         = REG_QWORD
        /// </summary>
        /// <typeparam name="T">Generic type argument constrains set value</typeparam>
        /// <param name="cnwwapiKey">hkey enum</param>
        /// <param name="subKey">sub key name</param>
        /// <param name="entry">entry name</param>
        /// <param name="setValue">set value</param>
        /// <returns>result</returns>
        public bool CnwwapiSetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, T setValue)
            where T : IComparable
        {
            uint regType;
            IntPtr valueAsUnicode;
            uint byteSize;

            // T alone picks the registry type and the marshalling; the runtime value is not
            // inspected. Only string, uint and long are handled. Other IComparable types such as
            // int or ulong fall through to the final else and return false.
            if (typeof(T) == typeof(string))
            {
                regType = RegSz;
                string asString = setValue as string;
                // HGlobal memory is used for strings. It is released with FreeHGlobal after the
                // native call, and the allocator and the free must match.
                valueAsUnicode = Marshal.StringToHGlobalUni(asString);
                // The size is the number of UTF-16 code units times two, without the trailing NUL.
                // For example, "abc" gives 6 bytes and an empty string gives 0.
                byteSize = (uint)(asString?.Length * 2);
            }
            else if (typeof(T) == typeof(uint))
            {
                regType = RegDword;
                // The DWORD is not written to memory. Its value is carried in the pointer argument
                // itself, with 4 as the size, so the native side reads it from the argument.
                // Because nothing is allocated, the cleanup after the call has no uint branch.
                valueAsUnicode = new IntPtr((uint)(object)setValue);
                byteSize = 4;
            }
            else if (typeof(T) == typeof(long))
            {
                regType = RegQword;
                // The long is wrapped in a one-element array because Marshal.Copy copies from
                // arrays.
                long[] valueAsLong = { (long)(object)setValue };
                // Allocates 8 bytes (the size of one 64-bit integer times one element) with the
                // COM task allocator. This block must later be released with FreeCoTaskMem, not
                // FreeHGlobal.
                valueAsUnicode = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(ulong)) * valueAsLong.Length);
                Marshal.Copy(valueAsLong, 0, valueAsUnicode, valueAsLong.Length);
                // A QWORD is always 8 bytes, whatever the process bitness.
                byteSize = 8;
            }
            else
            {
                // Returns before any allocation or native call, so an unsupported T has no side
                // effects.
                return false;
            }

            uint result;

            // Same routing as CnwwapiCreateRegKey. The impersonation exports take no hive flag, so
            // cnwwapiKey is ignored on those branches.
            if (subKey == CoreConstants.RegistryKeyForSendInfoAgree)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        result = NativeMethods.CNWWAPI_SHSetHKCUValueWithImpAuth64(subKey, entry, regType, valueAsUnicode, byteSize);
                    }
                    else
                    {
                        result = NativeMethods.CNWWAPI_SHSetHKCUValueWithImpAuth(subKey, entry, regType, valueAsUnicode, byteSize);
                    }
                }
                else
                {
                    if (_accountType == LoginUserAccountType.Standard)
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_SHSetValue64(cnwwapiKey, subKey, entry, regType, valueAsUnicode, byteSize);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_SHSetValue(cnwwapiKey, subKey, entry, regType, valueAsUnicode, byteSize);
                        }
                    }
                    else
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_SHSetHKCUValueWithImpAuth64(subKey, entry, regType, valueAsUnicode, byteSize);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_SHSetHKCUValueWithImpAuth(subKey, entry, regType, valueAsUnicode, byteSize);
                        }
                    }
                }

            }
            else
            {
                if (Environment.Is64BitProcess)
                {
                    result = NativeMethods.CNWWAPI_SHSetValue64(cnwwapiKey, subKey, entry, regType, valueAsUnicode, byteSize);
                }
                else
                {
                    result = NativeMethods.CNWWAPI_SHSetValue(cnwwapiKey, subKey, entry, regType, valueAsUnicode, byteSize);
                }
            }

            // Releases the buffer with the allocator that created it: HGlobal for strings and
            // CoTaskMem for longs. The uint branch allocated nothing. The free happens before the
            // status check, so both success and failure release it.
            if (typeof(T) == typeof(string))
            {
                Marshal.FreeHGlobal(valueAsUnicode);
            }
            else if (typeof(T) == typeof(long))
            {
                Marshal.FreeCoTaskMem(valueAsUnicode);
            }

            // A zero status means the value was written; any other status is reported as false
            // with no detail.
            if (result != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CNWWAPI_SHGetValue
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="cnwwapiKey">hkey enum</param>
        /// <param name="subKey">sub key name</param>
        /// <param name="entry">entry name</param>
        /// <param name="getValue">out get value</param>
        /// <returns>result</returns>
        public bool CnwwapiGetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out T getValue)
            where T : IComparable
        {
            // The out value is set to default(T) first, so every false return leaves getValue at
            // null for string or 0 for uint and long.
            getValue = default(T);

            // These zeroed values make the first native call a size query: no buffer and zero
            // size. The call reports the data's type and byte length through the ref parameters.
            uint regType = 0;
            uint size = 0;
            IntPtr valueAsUnicode = IntPtr.Zero;

            uint result;
            // First pass. The routing must match the second pass below, so that the size learned
            // here belongs to the same hive and value that is read next.
            if (subKey == CoreConstants.RegistryKeyForSendInfoAgree)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth64(subKey, entry, ref regType, ref valueAsUnicode, ref size);
                    }
                    else
                    {
                        result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth(subKey, entry, ref regType, ref valueAsUnicode, ref size);
                    }
                }
                else
                {
                    if (_accountType == LoginUserAccountType.Standard)
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_SHGetValue64(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_SHGetValue(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
                        }
                    }
                    else
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth64(subKey, entry, ref regType, ref valueAsUnicode, ref size);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth(subKey, entry, ref regType, ref valueAsUnicode, ref size);
                        }
                    }
                }

            }
            else
            {
                if (Environment.Is64BitProcess)
                {
                    result = NativeMethods.CNWWAPI_SHGetValue64(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode,
                        ref size);
                }
                else
                {
                    result = NativeMethods.CNWWAPI_SHGetValue(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
                }
            }


            // Fails if the query failed, or if the value exists but holds zero bytes. An empty
            // REG_SZ stored with no terminator therefore reads as false, not as an empty string.
            if (result != 0 || size == 0)
            {
                return false;
            }

            // Allocates exactly the reported byte count and passes the pointer back in with that
            // size. The native side fills it and may update size to the bytes it wrote.
            valueAsUnicode = Marshal.AllocHGlobal((int)size);
            // Second pass, with the same routing as the first. Changing one routing block without
            // the other would size the buffer from one location and read from another.
            if (subKey == CoreConstants.RegistryKeyForSendInfoAgree)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth64(subKey, entry, ref regType,
                            ref valueAsUnicode, ref size);
                    }
                    else
                    {
                        result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth(subKey, entry, ref regType, ref valueAsUnicode, ref size);
                    }
                }
                else
                {
                    if (_accountType == LoginUserAccountType.Standard)
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_SHGetValue64(cnwwapiKey, subKey, entry, ref regType,
                                ref valueAsUnicode,
                                ref size);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_SHGetValue(cnwwapiKey, subKey, entry, ref regType,
                                ref valueAsUnicode, ref size);
                        }
                    }
                    else
                    {
                        if (Environment.Is64BitProcess)
                        {
                            result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth64(subKey, entry, ref regType, ref valueAsUnicode, ref size);
                        }
                        else
                        {
                            result = NativeMethods.CNWWAPI_SHGetHKCUValueWithImpAuth(subKey, entry, ref regType, ref valueAsUnicode, ref size);
                        }
                    }
                }
            }
            else
            {
                if (Environment.Is64BitProcess)
                {
                    result = NativeMethods.CNWWAPI_SHGetValue64(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode,
                        ref size);
                }
                else
                {
                    result = NativeMethods.CNWWAPI_SHGetValue(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
                }
            }

            // The buffer allocated above is freed on this failure path before returning, so no
            // unmanaged memory outlives the method.
            if (result != 0 || size == 0)
            {
                Marshal.FreeHGlobal(valueAsUnicode);
                return false;
            }

            // Copies the native bytes into a managed array of the final size and frees the
            // unmanaged block at once. Everything after this works on managed data only.
            byte[] resultValueAsUnicode = new byte[(int)size];
            Marshal.Copy(valueAsUnicode, resultValueAsUnicode, 0, resultValueAsUnicode.Length);
            Marshal.FreeHGlobal(valueAsUnicode);

            // The returned registry type is not compared with T here, so the raw bytes are
            // interpreted by T alone.
            if (typeof(T) == typeof(string))
            {
                // Decodes the bytes as UTF-16 and strips trailing NULs. For example, bytes for
                // "ab\0" (6 bytes) give "ab". NULs in the middle are kept.
                string valueAsString = Encoding.Unicode.GetString(resultValueAsUnicode).TrimEnd('\0');
                getValue = (T)(object)valueAsString;
            }
            else if (typeof(T) == typeof(uint))
            {
                // Reads the first 4 bytes in machine byte order. For example, bytes 2A 00 00 00
                // give 42 on little-endian Windows. Bytes past the fourth are ignored.
                getValue = (T)(object)BitConverter.ToUInt32(resultValueAsUnicode, 0);
            }
            else if (typeof(T) == typeof(long))
            {
                // Reads the first 8 bytes in machine byte order as a signed 64-bit value.
                getValue = (T)(object)BitConverter.ToInt64(resultValueAsUnicode, 0);
            }
            else
            {
                // An unsupported T still performs both native reads, but it returns false with
                // getValue left at its default.
                return false;
            }

            return true;
        }

        /// <summary>
        /// CNWWAPI_SHGetValue REG_MULTI_SZ
        /// </summary>
        /// <param name="cnwwapiKey">hkey enum</param>
        /// <param name="subKey">sub key name</param>
        /// <param name="entry">entry name</param>
        /// <param name="getString">out string array of getting value</param>
        /// <returns>result</returns>
        public bool CnwwapiGetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out string[] getString)
        {
            // The zeroed type, size and pointer make the first call below a size query, as in
            // CnwwapiGetRegValue.
            uint regType = 0;
            uint size = 0;
            IntPtr valueAsUnicode = IntPtr.Zero;
            getString = null;

            uint result;

            // This reader has no account routing and always uses the caller's hive, including for
            // the send-info-agree key.
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_SHGetValue64(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
            }
            else
            {
                result = NativeMethods.CNWWAPI_SHGetValue(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
            }

            // A failed query or a zero-byte value returns false with getString still null.
            if (result != 0 || size == 0)
            {
                return false;
            }

            // Allocates the reported byte count for the second call. Every exit path that follows
            // frees it.
            valueAsUnicode = Marshal.AllocHGlobal((int)size);
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_SHGetValue64(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
            }
            else
            {
                result = NativeMethods.CNWWAPI_SHGetValue(cnwwapiKey, subKey, entry, ref regType, ref valueAsUnicode, ref size);
            }
            if (result != 0 || size == 0)
            {
                Marshal.FreeHGlobal(valueAsUnicode);
                return false;
            }

            byte[] resultValueAsUnicode = new byte[(int)size];
            Marshal.Copy(valueAsUnicode, resultValueAsUnicode, 0, resultValueAsUnicode.Length);
            Marshal.FreeHGlobal(valueAsUnicode);

            // The type is checked only after the bytes are copied and freed, so a value of another
            // type still costs both reads. In that case getString stays null and the method
            // returns false.
            if (regType != RegMultiSz)
            {
                return false;
            }

            // Trailing NULs, including the list terminator, are removed before splitting. This
            // keeps the result from ending in empty strings.
            string stringValue = Encoding.Unicode.GetString(resultValueAsUnicode).TrimEnd('\0');
            // Splits on NUL. For example, "a\0bc\0\0" becomes "a\0bc" after trimming and then
            // {"a", "bc"}. Empty entries in the middle survive, so "a\0\0b" gives {"a", "", "b"}.
            getString = stringValue.Split(char.MinValue);

            return true;
        }

        /// <summary>
        /// CNWWAPI_SHDeleteKey
        /// </summary>
        /// <param name="cnwwapiKey">hkey enum</param>
        /// <param name="subKey">sub key name</param>
        /// <returns>result</returns>
        public bool CnwwapiDeleteRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey)
        {
            uint result;

            // No account routing. The delete always uses the caller's hive, and a zero status maps
            // to true.
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_SHDeleteKey64(cnwwapiKey, subKey);
            }
            else
            {
                result = NativeMethods.CNWWAPI_SHDeleteKey(cnwwapiKey, subKey);
            }
            if (result != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CNWWAPI_SHDeleteValue
        /// </summary>
        /// <param name="cnwwapiKey">hkey enum</param>
        /// <param name="subKey">sub key name</param>
        /// <param name="value">value target</param>
        /// <returns>result</returns>
        public bool CnwwapiSHDeleteValue(CnwwapiHkeyFlag cnwwapiKey, string subKey, string value)
        {
            uint result;

            // Deletes one named value under the sub key, with the caller's hive and no account
            // routing. Zero status is success.
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_SHDeleteValue64(cnwwapiKey, subKey, value);
            }
            else
            {
                result = NativeMethods.CNWWAPI_SHDeleteValue(cnwwapiKey, subKey, value);
            }
            if (result != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CNWWAPI_ReadProxy
        /// </summary>
        /// <param name="target">read target</param>
        /// <param name="userName">out proxy user name</param>
        /// <param name="password">out proxy password</param>
        /// <returns>result</returns>
        public bool CnwwapiReadProxy(string target, out string userName, out string password)
        {
            // The struct is passed by reference with only the target name filled in. The native
            // side writes the stored user name and password back into the same struct.
            CnwwapiMethod.TagProxyInfo readProxyInfo = new CnwwapiMethod.TagProxyInfo {TargetName = target};
            userName = null;
            password = null;
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_ReadProxy64(ref readProxyInfo);
            }
            else
            {
                result = NativeMethods.CNWWAPI_ReadProxy(ref readProxyInfo);
            }
            // The credentials are copied out only on success. On failure both out strings stay
            // null rather than holding whatever the struct contains.
            if (result)
            {
                userName = readProxyInfo.UserName;
                password = readProxyInfo.Password;
            }
            return result;
        }

        /// <summary>
        /// CNWWAPI_WriteProxy
        /// </summary>
        /// <param name="target">write target</param>
        /// <param name="userName">proxy user name</param>
        /// <param name="password">proxy password</param>
        /// <returns>result</returns>
        public bool CnwwapiWriteProxy(string target, string userName, string password)
        {
            // All three fields travel in one struct passed by value. The native side reads it and
            // cannot write anything back.
            CnwwapiMethod.TagProxyInfo writeProxyInfo = new CnwwapiMethod.TagProxyInfo {TargetName = target, UserName = userName, Password = password};
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_WriteProxy64(writeProxyInfo);
            }
            else
            {
                result = NativeMethods.CNWWAPI_WriteProxy(writeProxyInfo);
            }
            return result;
        }

        /// <summary>
        /// CNWWAPI_ShowUIInputProxy
        /// </summary>
        /// <param name="hWnd">Handle to show the dialog box</param>
        /// <param name="caption">Dialog box caption</param>
        /// <param name="message">Dialog box message</param>
        /// <param name="userName">out proxy user name</param>
        /// <param name="password">out proxy password</param>
        /// <param name="isSave">If user check the "Save to keychain?" check box, it will be true</param>
        /// <returns>result</returns>
        public bool CnwwapiShowUIInputProxy(IntPtr hWnd, string caption, string message, out string userName,
            out string password, ref bool isSave)
        {
            // The caption, message and initial save flag go in through the struct. The native
            // dialog fills the user name and password and may change IsSave.
            CnwwapiMethod.TagInputProxyInfo inputProxyInfo = new CnwwapiMethod.TagInputProxyInfo
            {HandleWnd = hWnd, Caption = caption, Message = message, IsSave = isSave};
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_ShowUIInputProxy64(ref inputProxyInfo);
            }
            else
            {
                result = NativeMethods.CNWWAPI_ShowUIInputProxy(ref inputProxyInfo);
            }
            // These outputs are copied back whatever the native result, so on a false return they
            // hold whatever the struct contains at that point. isSave is read and written, which
            // is why it is a ref parameter.
            userName = inputProxyInfo.UserName;
            password = inputProxyInfo.Password;
            isSave = inputProxyInfo.IsSave;
            return result;
        }

        /// <summary>
        /// CNWWAPI_DeleteProxy
        /// </summary>
        /// <param name="targetName">target name</param>
        /// <returns>result</returns>
        public bool CnwwapiDeleteProxy(string targetName)
        {
            // Returns the native bool directly. No status translation happens here.
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.CNWWAPI_DeleteProxy64(targetName);
            }
            return NativeMethods.CNWWAPI_DeleteProxy(targetName);
        }

        /// <summary>
        /// Add firewall setting.
        /// </summary>
        /// <param name="path">full path with file name. </param>
        /// <param name="name">firewall rule display name </param>
        /// <param name="fwProfile">Firewall profile type to add. </param>
        /// <param name="description">firewall rule description</param>
        /// <returns>add rule result. true: add success. false: add failed.</returns>
        public bool CnwwapiAddFirewallSetting(string path, string name, CnwwapiFirewallProfile fwProfile,
            string description)
        {
            CnwwapiError result;
            if (Environment.Is64BitProcess)
            {
                // The path, display name, profile flags and description are passed through
                // unchanged. This method adds no validation.
                result = NativeMethods.CNWWAPI_AddFireawllSetting64(path, name, fwProfile, description);
            }
            else
            {
                result = NativeMethods.CNWWAPI_AddFireawllSetting(path, name, fwProfile, description);
            }
            // Only CNWWAPI_ERROR_CODE_SUCCESS counts; every other error code maps to false.
            return result == CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Remove firewall setting.
        /// </summary>
        /// <param name="path">full path with file name. </param>
        /// <param name="name">firewall rule display name </param>
        /// <returns>remove rule result. true: remove success. false: remove failed.</returns>
        public bool CnwwapiRemoveFirewallSetting(string path, string name)
        {
            CnwwapiError result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_RemoveFirewallSetting64(path, name);
            }
            else
            {
                result = NativeMethods.CNWWAPI_RemoveFirewallSetting(path, name);
            }
            // Success is recognised only by CNWWAPI_ERROR_CODE_SUCCESS, as in the add call above.
            return result == CnwwapiError.CNWWAPI_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// CNWWAPI_GetDefaultPrinter
        /// </summary>
        /// <param name="printerName">out printerName</param>
        /// <returns>result</returns>
        public bool CnwwapiGetDefaultPrinter(out string printerName)
        {
            // printerName stays null on every false return.
            printerName = null;
            uint size = 0;
            // Size query: a null buffer with size 0 asks the native side for the required
            // capacity. The bool result is ignored here, and only whether size became nonzero
            // decides the next step. This goes through the account routing and can throw
            // InvalidOperationException for an unsupported account type.
            WrapGetDefaultPrinter(null, ref size);
            // A size of zero means no default printer was reported or the query failed. In either
            // case no second call is made.
            if (size == 0)
            {
                return false;
            }

            // The reported size becomes the StringBuilder capacity. For example, a reported 12
            // gives a 12-character buffer for the second call.
            StringBuilder getPrinterName = new StringBuilder((int)size);
            // The second call must use the same routing as the first so that the buffer fits the
            // same printer name. Both calls go through WrapGetDefaultPrinter for that reason.
            if (WrapGetDefaultPrinter(getPrinterName, ref size))
            {
                printerName = getPrinterName.ToString();

                return true;
            }

            return false;
        }


        /// <summary>
        /// CNWWAPI_SetDefaultPrinter
        /// </summary>
        /// <param name="setPrinterName">printerName</param>
        /// <returns>result</returns>
        public bool CnwwapiSetDefaultPrinter(string setPrinterName)
        {
            return WrapSetDefaultPrinter(setPrinterName);
        }

        /// <summary>
        /// CNWWAPI_TestPrint
        /// </summary>
        /// <param name="printerName">printerName</param>
        /// <returns>result</returns>
        public bool CnwwapiTestPrint(string printerName)
        {
            return WrapTestPrint(printerName);
        }

        /// <summary>
        /// CNWWAPI_CheckOSDefPrinterFuncStatus
        /// </summary>
        /// <returns>result</returns>
        public bool CnwwapiIsEnableOSDefaultPrinterFuncStatus()
        {
            return WrapCheckOSDefPrinterFuncStatus();
        }

        /// <summary>
        /// CNWWAPI_GetStringFromINI.
        /// </summary>
        /// <param name="iniPath">An ini's full path.</param>
        /// <param name="section">A string containing the name of the section to retreive entry. </param>
        /// <param name="key">A string containing the entry name of entry.</param>
        /// <param name="retString">A pointer to a buffer that receives retrieved string. </param>
        /// <returns>result</returns>
        public bool CnwwapiGetStringFromINI(string iniPath, string section, string key, out string retString)
        {
            retString = null;

            // A fixed 4096-character buffer is used with no size query, so the native side decides
            // how much of a longer value fits.
            StringBuilder data = new StringBuilder(4096);
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_GetStringFromINI64(iniPath, section, key, data);
            }
            else
            {
                result = NativeMethods.CNWWAPI_GetStringFromINI(iniPath, section, key, data);
            }
            // An empty result counts as failure, so an entry that exists but is blank cannot be
            // told apart from a missing one.
            if (!result || data.Length == 0)
            {
                return false;
            }
            retString = data.ToString();
            return true;
        }

        /// <inheritdoc />
        public bool CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> nicInfo)
        {
            // The list is created before any call. Callers always get a non-null list, empty on
            // failure or when no adapter matches.
            nicInfo = new List<ICnwwapiNicInfo>();
            bool result;
            int adpNum = 0;
            if (Environment.Is64BitProcess)
            {
                // First call with a null pointer: the native side reports the adapter count in
                // adpNum without writing any data.
                result = NativeMethods.CNWWAPI_GetAdaptersInfo64(IntPtr.Zero, ref adpNum);
            }
            else
            {
                result = NativeMethods.CNWWAPI_GetAdaptersInfo(IntPtr.Zero, ref adpNum);
            }

            // Zero adapters is reported as false, the same as a failed call.
            if (!result || adpNum == 0)
            {
                return false;
            }

            // Allocates count times the marshaled struct size. For example, 3 adapters of S bytes
            // each give 3S bytes, laid out as a contiguous array.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CnwwapiMethod.TagAdaptersInfo)) * adpNum);
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_GetAdaptersInfo64(ptr, ref adpNum);
            }
            else
            {
                result = NativeMethods.CNWWAPI_GetAdaptersInfo(ptr, ref adpNum);
            }

            // The second call may update adpNum. If it fails or reports zero, the buffer is freed
            // before returning.
            if (!result || adpNum == 0)
            {
                Marshal.FreeHGlobal(ptr);
                return false;
            }

            // The managed array is sized from the count returned by the second call, which is the
            // count actually written.
            CnwwapiMethod.TagAdaptersInfo[] adapters = new CnwwapiMethod.TagAdaptersInfo[adpNum];
            Type adptype = typeof(CnwwapiMethod.TagAdaptersInfo);

            // Pointer arithmetic is done on a 64-bit integer, which holds addresses for both
            // 32-bit and 64-bit processes. Element i starts at offset i times typesize, so offsets
            // for 3 adapters are 0, S and 2S.
            long ifPtr = ptr.ToInt64();
            int typesize = Marshal.SizeOf(adptype);
            for (int i = 0; i < adpNum; i++)
            {
                // Each element is copied into a managed struct before the buffer is freed, so
                // nicInfo holds no references into unmanaged memory.
                adapters[i] = (CnwwapiMethod.TagAdaptersInfo)Marshal.PtrToStructure(new IntPtr(ifPtr), adptype);
                ifPtr += typesize;

                // Only for wired and wireless connect type, store nic info. 
                if (adapters[i].ConnectMode == (int)CnwwapiConnectMode.CNWWAPI_CONNECT_MODE_WIRED ||
                    adapters[i].ConnectMode == (int)CnwwapiConnectMode.CNWWAPI_CONNECT_MODE_WIRELESS)
                {
                    nicInfo.Add(ConvertNicInfo(adapters[i]));
                }
            }
            Marshal.FreeHGlobal(ptr);
            // The returned value is the second call's result, which is already known to be true
            // here. It stays true even when no wired or wireless adapter was found and nicInfo is
            // empty.
            return result;
        }

        /// <summary>
        /// Copies the adapter fields into a managed info object. The integer ConnectMode is cast to
        /// the enum, so an undefined native value still passes through as an unnamed enum value.
        /// </summary>
        private static ICnwwapiNicInfo ConvertNicInfo(CnwwapiMethod.TagAdaptersInfo adaptersInfo)
        {
            return new CnwwapiNicInfo
            {
                NicIndex = adaptersInfo.IfIndex,
                IsConnect = adaptersInfo.IsConnect,
                ConnectMode = (CnwwapiConnectMode)adaptersInfo.ConnectMode,
                Description = adaptersInfo.Description,
                FriendlyName = adaptersInfo.FriendlyName,
                Ipv4DefaultGateway = adaptersInfo.Ipv4DefaultGateway
            };
        }

        /// <inheritdoc />
        public bool CnwwapiGetDefaultBrowserPath(out string path)
        {
            // A fixed 260-character buffer is used with no size query.
            StringBuilder browserPath = new StringBuilder(260);
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_GetDefaultBrowserPath64(browserPath);
            }
            else
            {
                result = NativeMethods.CNWWAPI_GetDefaultBrowserPath(browserPath);
            }
            // Success needs both a true result and a non-empty path. Otherwise path is set to
            // null.
            if (result && browserPath.Length != 0)
            {
                path = browserPath.ToString();
                return true;
            }
            path = null;
            return false;
        }

        /// <inheritdoc />
        public bool CnwwapiCreateLink(string destPath, string linkURL, bool isNeedUpdate, bool isCreateDesktop)
        {
            // Passes the destination path, URL and both flags straight to the native export and
            // returns its bool unchanged.
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_CreateLink64(destPath, linkURL, isNeedUpdate, isCreateDesktop);
            }
            else
            {
                result = NativeMethods.CNWWAPI_CreateLink(destPath, linkURL, isNeedUpdate, isCreateDesktop);
            }
            return result;
        }

        /// <inheritdoc />
        public bool CnwwapiGetSystemTimeAsFileTime(out string timeStr)
        {
            // The native side writes the time as text into a 260-character buffer, and an empty
            // result counts as failure.
            StringBuilder getTime = new StringBuilder(260);
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_GetSystemTimeAsFileTime64(getTime);
            }
            else
            {
                result = NativeMethods.CNWWAPI_GetSystemTimeAsFileTime(getTime);
            }
            if (result && getTime.Length != 0)
            {
                timeStr = getTime.ToString();
                return true;
            }
            timeStr = null;
            return false;
        }

        /// <inheritdoc />
        public bool CnwwapiEnumPorts(out List<string> portName)
        {
            // portName is created before any call, so it is never null, even on a false return.
            bool result;
            uint pcbNeeded = 0;
            uint pcReturned = 0;
            portName = new List<string>();

            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_EnumPorts64(IntPtr.Zero, 0, ref pcbNeeded, ref pcReturned);
            }
            else
            {
                result = NativeMethods.CNWWAPI_EnumPorts(IntPtr.Zero, 0, ref pcbNeeded, ref pcReturned);
            }

            // Only a failed first call aborts. A successful first call that reports zero needed
            // bytes means no ports, and the method returns true with an empty list.
            if (!result)
            {
                return false;
            }

            if (pcbNeeded > 0)
            {
                // Allocates the byte count reported by the size query and passes the same count as
                // the buffer size in the second call.
                IntPtr pPort = Marshal.AllocHGlobal((int)pcbNeeded);

                if (Environment.Is64BitProcess)
                {
                    // pcbNeeded and pcReturned are updated again by this call. pcReturned is the
                    // number of PORT_INFO_1 entries written at the start of the buffer.
                    result = NativeMethods.CNWWAPI_EnumPorts64(pPort, pcbNeeded, ref pcbNeeded, ref pcReturned);
                }
                else
                {
                    result = NativeMethods.CNWWAPI_EnumPorts(pPort, pcbNeeded, ref pcbNeeded, ref pcReturned);
                }
                if (!result)
                {
                    Marshal.FreeHGlobal(pPort);
                    return false;
                }

                // A cursor walks the array of entries while pPort keeps the base address needed
                // for the final free.
                IntPtr test = pPort;
                CnwwapiMethod.PORT_INFO_1[] pInfo1 = new CnwwapiMethod.PORT_INFO_1[pcReturned];
                for (int i = 0; i < pcReturned; i++)
                {
                    pInfo1[i] = (CnwwapiMethod.PORT_INFO_1)Marshal.PtrToStructure(test, typeof(CnwwapiMethod.PORT_INFO_1));

                    if (Environment.Is64BitProcess)
                    {
                        // The entries are contiguous, so the cursor moves by one marshaled
                        // PORT_INFO_1 per step. The integer width of the address arithmetic
                        // matches the process bitness.
                        test = (IntPtr)(test.ToInt64() + Marshal.SizeOf(typeof(CnwwapiMethod.PORT_INFO_1)));
                    }
                    else
                    {
                        test = (IntPtr)(test.ToInt32() + Marshal.SizeOf(typeof(CnwwapiMethod.PORT_INFO_1)));
                    }

                    // Keeps only names beginning with "USB". The check is case-sensitive, so
                    // "USB001" is kept while "usb001" and "LPT1:" are skipped.
                    if (pInfo1[i].PortName.StartsWith("USB", StringComparison.InvariantCulture))
                    {
                        portName.Add(pInfo1[i].PortName);
                    }
                }
                Marshal.FreeHGlobal(pPort);
            }

            // Returns true after any successful enumeration, even if no USB port was found.
            return true;
        }

        /// <inheritdoc />
        public void CreateInternetShortcut(string fullPath, string url)
        {
            // A null or empty path or URL is silently ignored, with nothing written and no error.
            if (string.IsNullOrEmpty(fullPath) || string.IsNullOrEmpty(url)) return;

            // Opens with append set to false, so an existing file at fullPath is overwritten. IO
            // exceptions from the constructor or writes propagate to the caller.
            using (StreamWriter sw = new StreamWriter(fullPath, false))
            {
                // Writes the two lines of an Internet shortcut file: the section header, then the
                // URL key with the given address.
                sw.WriteLine("[InternetShortcut]");
                sw.WriteLine("URL=" + url);
            }
        }

        /// <inheritdoc />
        public bool CnwwapiIsInternetEnabled()
        {
            // Returns the native bool unchanged for the current bitness.
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_IsInternetEnable64();
            }
            else
            {
                result = NativeMethods.CNWWAPI_IsInternetEnable();
            }

            return result;
        }

        /// <inheritdoc />
        public void CreateDirectory(string folderPath)
        {
            // Directory.CreateDirectory also creates missing parent folders and does nothing if
            // the folder already exists. Its exceptions propagate.
            Directory.CreateDirectory(folderPath);
        }

        /// <inheritdoc />
        public bool CnwwapiIsDeniedLocationService()
        {
            bool result;
            if (Environment.Is64BitProcess)
            {
                result = NativeMethods.CNWWAPI_IsDeniedLocationService64();
            }
            else
            {
                result = NativeMethods.CNWWAPI_IsDeniedLocationService();
            }

            return result;
        }

        /// <inheritdoc />
        public bool CnwwapiIsDeniedLocationServiceForOtherProcess()
        {
            // Performs exactly the same check as CnwwapiIsDeniedLocationService, with no separate
            // native export.
            return CnwwapiIsDeniedLocationService();
        }

        /// <summary>
        /// The user-authority test print is used whenever CoreConstants.IsAdminAuth is false.
        /// Standard and Admin are handled identically. Any other account type is logged and
        /// throws.
        /// </summary>
        private bool WrapTestPrint(string printerName)
        {
            // With admin authority the plain TestPrint export is used. Without it, the
            // user-authority export is used.
            if (_accountType == LoginUserAccountType.Standard)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_TestPrint64(printerName);
                    }
                    return NativeMethods.CNWWAPI_TestPrint(printerName);
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_TestPrintForUserAuthority64(printerName);
                    }
                    return NativeMethods.CNWWAPI_TestPrintForUserAuthority(printerName);
                }

            }
            // Same two branches as for Standard, so adding a new account type means extending both
            // this chain and the throw below.
            if (_accountType == LoginUserAccountType.Admin)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_TestPrint64(printerName);
                    }
                    return NativeMethods.CNWWAPI_TestPrint(printerName);
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_TestPrintForUserAuthority64(printerName);
                    }
                    return NativeMethods.CNWWAPI_TestPrintForUserAuthority(printerName);
                }

            }
            // Reached only when the account type is neither Standard nor Admin. It is logged
            // before throwing so the unexpected value is recorded.
            CrossModelHandler.TraceLog($"LoginUserAccountType is {_accountType}");
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Routing rule: the UserAuthority entry point is used only when CoreConstants.IsAdminAuth
        /// is set. Standard and Admin follow the same rule. Without admin authority the plain
        /// CreateProcess entry point is used.
        /// </summary>
        private CnwwapiError WrapCreateProcessUserAuthority(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout)
        {
            // For Standard with admin authority the user-authority export is used. Otherwise it
            // falls back to the plain CreateProcess export, which is also what
            // CnwwapiCreateProcess calls.
            if (_accountType == LoginUserAccountType.Standard)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_CreateProcessUserAuthority64(cmdLine, currentDir, out exitCode, waitProcessTimeout);
                    }
                    return NativeMethods.CNWWAPI_CreateProcessUserAuthority(cmdLine, currentDir, out exitCode, waitProcessTimeout);
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_CreateProcess64(cmdLine, currentDir, out exitCode, waitProcessTimeout);
                    }
                    return NativeMethods.CNWWAPI_CreateProcess(cmdLine, currentDir, out exitCode, waitProcessTimeout);
                }
            }
            // Admin mirrors Standard exactly. In both cases exitCode is assigned by whichever
            // export runs, and the throw path below leaves no export called.
            if (_accountType == LoginUserAccountType.Admin)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_CreateProcessUserAuthority64(cmdLine, currentDir, out exitCode, waitProcessTimeout);
                    }
                    return NativeMethods.CNWWAPI_CreateProcessUserAuthority(cmdLine, currentDir, out exitCode, waitProcessTimeout);
                }
                if (Environment.Is64BitProcess)
                {
                    return NativeMethods.CNWWAPI_CreateProcess64(cmdLine, currentDir, out exitCode, waitProcessTimeout);
                }
                return NativeMethods.CNWWAPI_CreateProcess(cmdLine, currentDir, out exitCode, waitProcessTimeout);
            }
            CrossModelHandler.TraceLog($"LoginUserAccountType is {_accountType}");
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The ImpAuth variant is used only for Admin while CoreConstants.IsAdminAuth is set.
        /// Every other supported combination reads the default printer through the plain entry
        /// point.
        /// </summary>
        private bool WrapGetDefaultPrinter(StringBuilder getPrinterName, ref uint size)
        {
            // For Standard both authority branches call the same plain export. The IsAdminAuth
            // test here does not change the result.
            if (_accountType == LoginUserAccountType.Standard)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_GetDefaultPrinter64(getPrinterName, ref size);
                    }
                    return NativeMethods.CNWWAPI_GetDefaultPrinter(getPrinterName, ref size);
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_GetDefaultPrinter64(getPrinterName, ref size);
                    }
                    return NativeMethods.CNWWAPI_GetDefaultPrinter(getPrinterName, ref size);
                }
            }
            // Only this Admin-with-authority branch reaches the impersonation export. It takes the
            // same buffer and ref size, so the two-call size pattern in CnwwapiGetDefaultPrinter
            // still works.
            if (_accountType == LoginUserAccountType.Admin)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_GetDefaultPrinterWithImpAuth64(getPrinterName, ref size);
                    }
                    return NativeMethods.CNWWAPI_GetDefaultPrinterWithImpAuth(getPrinterName, ref size);
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_GetDefaultPrinter64(getPrinterName, ref size);
                    }
                    return NativeMethods.CNWWAPI_GetDefaultPrinter(getPrinterName, ref size);
                }
            }
            CrossModelHandler.TraceLog($"LoginUserAccountType is {_accountType}");
            throw new InvalidOperationException();

        }

        /// <summary>
        /// The routing matches WrapGetDefaultPrinter. ImpAuth is used only for Admin with admin
        /// authority, so the get and set calls act on the same user's setting.
        /// </summary>
        private bool WrapSetDefaultPrinter(string setPrinterName)
        {
            // For Standard, setting the default printer always uses the plain export, whatever the
            // authority flag.
            if (_accountType == LoginUserAccountType.Standard)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_SetDefaultPrinter64(setPrinterName);
                    }
                    return NativeMethods.CNWWAPI_SetDefaultPrinter(setPrinterName);
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_SetDefaultPrinter64(setPrinterName);
                    }
                    return NativeMethods.CNWWAPI_SetDefaultPrinter(setPrinterName);
                }
            }
            // Admin with admin authority writes through the impersonation export. Admin without it
            // uses the plain export.
            if (_accountType == LoginUserAccountType.Admin)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_SetDefaultPrinterWithImpAuth64(setPrinterName);
                    }
                    return NativeMethods.CNWWAPI_SetDefaultPrinterWithImpAuth(setPrinterName);
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_SetDefaultPrinter64(setPrinterName);
                    }
                    return NativeMethods.CNWWAPI_SetDefaultPrinter(setPrinterName);
                }
            }
            CrossModelHandler.TraceLog($"LoginUserAccountType is {_accountType}");
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The routing matches the default-printer get and set wrappers. ImpAuth is used only for
        /// Admin with admin authority.
        /// </summary>
        private bool WrapCheckOSDefPrinterFuncStatus()
        {
            // For Standard the status check always uses the plain export, and both authority
            // branches are identical.
            if (_accountType == LoginUserAccountType.Standard)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatus64();
                    }
                    return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatus();
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatus64();
                    }
                    return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatus();
                }
            }
            // Admin with admin authority checks through the impersonation export. Every other
            // Admin case uses the plain export.
            if (_accountType == LoginUserAccountType.Admin)
            {
                if (CoreConstants.IsAdminAuth)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatusWithImpAuth64();
                    }
                    return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatusWithImpAuth();
                }
                else
                {
                    if (Environment.Is64BitProcess)
                    {
                        return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatus64();
                    }
                    return NativeMethods.CNWWAPI_CheckOSDefPrinterFuncStatus();
                }
            }
            CrossModelHandler.TraceLog($"LoginUserAccountType is {_accountType}");
            throw new InvalidOperationException();
        }

        /// <summary>
        /// win32 return error code of registory operation.
        /// </summary>
        public enum CnwwapiRegError
        {
            /// <summary>
            /// Process success.
            /// </summary>
            CNWWAPI_REG_ERROR_CODE_SUCCESS = 0,

            /// <summary>
            /// CNWWAPI_REG_ERROR_CODE_FILE_NOT_FOUND.
            /// </summary>
            CNWWAPI_REG_ERROR_CODE_FILE_NOT_FOUND = 2,

            /// <summary>
            /// CNWWAPI_REG_ERROR_CODE_ACCESS_DENIED.
            /// </summary>
            CNWWAPI_REG_ERROR_CODE_ACCESS_DENIED = 5,

            /// <summary>
            /// CNWWAPI_REG_ERROR_CODE_INVALID_ACCESS.
            /// </summary>
            CNWWAPI_REG_ERROR_CODE_INVALID_ACCESS = 12
        }
    }
}
