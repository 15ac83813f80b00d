namespace Selnevel.IJ.ESetup.ViewModel.Properties
{
    // wifi radio antenna level
    public enum RadioAntennaLevel
    {
        /// <summary>
        /// Ordered from weakest to strongest, so the values can be compared numerically.
        /// </summary>
        Low = 0,
        Middle,
        High,
    }
}
