/*
 * Exposes display constants through a settable static IViewModelConstants, falling back to a dash
 * and four asterisks while Constants is null.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public static class ViewModelConstants
    {
        #region Settings

        public static IViewModelConstants Constants { get; set; }

        /// <summary>
        /// No item string
        /// </summary>
        public static string NoItemString => Constants?.NoItemString ?? "-";

        /// <summary>
        /// Upper 4 of serial
        /// </summary>
        public static string Upper4ofSerial => Constants?.Upper4ofSerial ?? "****";

        #endregion
    }

    public interface IViewModelConstants
    {
        string NoItemString { get; }
        string Upper4ofSerial { get; }
    }
}
