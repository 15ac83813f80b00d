namespace Selnevel.IJ.ESetup.App.Properties
{
    /// <summary>
    /// Settings the application gives the view layer; the views read none of their own yet, so
    /// the contract is empty and the application's settings object is only handed over.
    /// </summary>
    public interface IViewSettings
    {
    }
}
