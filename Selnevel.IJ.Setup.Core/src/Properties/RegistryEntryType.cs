/*
 * Registry value types: string, DWORD or QWORD, numbered 0 to 2.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum RegistryEntryType
    {
        REGENTRY_STRING = 0,
        REGENTRY_DWORD,
        REGENTRY_QWORD,
    }
}
