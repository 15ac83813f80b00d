namespace Selnevel.IJ.Common.Core.ModelBase
{
    /// <summary>
    /// Base of the wrappers of the native device libraries.
    /// </summary>
    public abstract class DllWrapperBase
    {
    }
}
