namespace Selnevel.IJ.Setup.Net.Cnwidsd.Properties
{
    /// <summary>
    /// printer search type.
    /// </summary>
    public enum PrinterSearchType
    {
        /// <summary>
        /// Both.
        /// </summary>
        Unlimited = 0,
        
        /// <summary>
        /// IJ Only.
        /// </summary>
        IJOnly = 1,
            
        /// <summary>
        /// EP Only.
        /// </summary>
        EPOnly = 2,
            
        /// <summary>
        /// IJ&amp;EP.
        /// </summary>
        IJEP = 3,
    }
}
