/*
 * Read-only registry subkey strings keyed by RegistrySubKey, with one map for _86 and one for _64.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.Properties
{
    public interface ICoreDictionaries
    {
        #region 読み取り専用レジストリディクショナリ
        IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_86 { get; }
        IReadOnlyDictionary<RegistrySubKey, string> RegistrySubKeyDictionary_64 { get; }
        #endregion
    }
}
