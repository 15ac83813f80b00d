namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// ISendSendData Interface.
    /// </summary>
    public interface ISendDataInfo
    {
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        string Version { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is verify age over 14.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is verify age over 14; otherwise, <c>false</c>.
        /// </value>
        bool? IsVerifyAgeOver14 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is agree service.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is agree service; otherwise, <c>false</c>.
        /// </value>
        bool IsAgreeService { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is agree analysis.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is agree analysis; otherwise, <c>false</c>.
        /// </value>
        bool IsAgreeAnalysis { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is agree send GAfor installed apps.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is agree send GAfor installed apps; otherwise, <c>false</c>.
        /// </value>
        bool IsAgreeSendGAforInstalledApps { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is agree send ALM.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is agree send ALM; otherwise, <c>false</c>.
        /// </value>
        bool IsAgreeSendALM { get; } 

        /// <summary>
        /// Gets a value indicating whether [is agree service and analysis].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is agree service and analysis]; otherwise, <c>false</c>.
        /// </value>
        bool IsAgreeServiceAndAnalysis { get; }

        /// <summary>
        /// Gets or sets the ALM library path.
        /// </summary>
        /// <value>
        /// ALM library path.
        /// </value>
        string AlmLibPath { get; set; }
    }
}
