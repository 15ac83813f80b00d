/*
 * Merges ICnwwapiWrapper, ICnwidssWrapper and ICnwiimmWrapper into one interface and adds RunAs
 * and Close, both returning bool.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(SetupHelper)
    /// </summary>
    public interface ISetupHelperWrapper : ICnwwapiWrapper, ICnwidssWrapper, ICnwiimmWrapper
    {
        bool RunAs();

        bool Close();
    }
}
