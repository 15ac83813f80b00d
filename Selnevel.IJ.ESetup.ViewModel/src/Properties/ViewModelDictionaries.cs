/*
 * Holds a settable static IViewModelDictionaries, which stays null until assigned.
 */
namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    public static class ViewModelDictionaries
    {
        #region Settings

        public static IViewModelDictionaries Dictionaries { get; set; }

        #endregion
    }
}
