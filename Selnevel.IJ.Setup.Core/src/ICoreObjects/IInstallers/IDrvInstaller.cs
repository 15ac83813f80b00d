namespace Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers
{
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    
    /// <summary>
    /// IDrvInstaller Interface.
    /// </summary>
    public interface IDrvInstaller : IInstaller
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is gasend agree.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is gasend agree; otherwise, <c>false</c>.
        /// </value>
        bool IsGASendAgree { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer.
        /// </summary>
        /// <value>
        /// The name of the printer.
        /// </value>
        string PrinterName { get; set; }

        /// <summary>
        /// Gets or sets the language ID.
        /// </summary>
        /// <value>
        /// The language ID.
        /// </value>
        uint LangID { get; set; }

        /// <summary>
        /// Gets or sets the type of the mode.
        /// </summary>
        /// <value>
        /// The type of the mode.
        /// </value>
        CnwiimmModeType ModeType { get; set; }
    }
}
