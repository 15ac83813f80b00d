namespace Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes
{
    /// <summary>
    /// INSPHExecuteInfo
    /// </summary>
    public interface INSPHExecuteInfo : IAppExecuteInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is run as.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is run as; otherwise, <c>false</c>.
        /// </value>
        bool IsRunAs { get; set; }
    }
}
