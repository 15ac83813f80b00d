/*
 * Launch modes; Unknown, the zero value, is the enum's default.
 */
namespace Selnevel.IJ.ESetup.App
{
    internal enum ExeMode
    {
        Unknown = 0,
        Normal = 1,
        Debug = 2,
        Capture = 3,
        Setting = 4,
    }
}
