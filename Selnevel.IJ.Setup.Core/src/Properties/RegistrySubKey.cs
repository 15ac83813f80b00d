/*
 * Registry subkeys that key the ICoreDictionaries maps, numbered 0 to 5.
 */
namespace Selnevel.IJ.Setup.Core.Properties
{
    public enum RegistrySubKey
    {
        LATEST_DEVICE = 0,
        INSTALLED_DEVICE,
        INSTALLED_DEVICE_SERIAL,
        EXECUTIONLOG,
        INSTALL_APP,
        INSTALL_APPROOT,
    }
}
