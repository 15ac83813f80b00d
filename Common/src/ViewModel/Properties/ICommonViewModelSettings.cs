namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Settings the application gives the common view-model layer.
    /// </summary>
    public interface ICommonViewModelSettings
    {
        /// <summary>
        /// Culture name of the UI language, e.g. "ja-JP".
        /// </summary>
        string ExeLangCultureID { get; }

        /// <summary>
        /// Minimum time [ms] a screen that moves on by itself stays shown.
        /// </summary>
        int WaitTimeForAutoNavigated { get; }
    }
}
