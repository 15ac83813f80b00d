namespace Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes
{
    /// <summary>
    /// IAppExecuteInfo
    /// </summary>
    public interface IAppExecuteInfo
    {
        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>
        /// The application ID.
        /// </value>
        string AppID { get; set; }

        /// <summary>
        /// Gets or sets the executable path.
        /// </summary>
        /// <value>
        /// The executable path.
        /// </value>
        string ExePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is success; otherwise, <c>false</c>.
        /// </value>
        bool IsSuccess { get; set; }
    }
}
