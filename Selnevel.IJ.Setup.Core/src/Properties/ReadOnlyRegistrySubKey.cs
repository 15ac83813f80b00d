/*
 * Read-only registry subkeys, kept apart from RegistrySubKey; READREG_ESP is 0.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum ReadOnlyRegistrySubKey
    {
        READREG_ESP = 0,
        READREG_EIR,
    }
}
