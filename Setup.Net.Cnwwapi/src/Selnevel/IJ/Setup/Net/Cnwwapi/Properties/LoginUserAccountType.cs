namespace Selnevel.IJ.Setup.Net.Cnwwapi.Properties
{
    /// <summary>
    /// Account type of the logged-in user
    /// </summary>
    public enum LoginUserAccountType
    {
        /// <summary>
        /// Default value (0); an uninitialized field reads as Empty.
        /// </summary>
        Empty,
        Admin,
        Standard
    }
}
