namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;

    /// <summary>
    /// Defines check methods for XML.
    /// </summary>
    public interface IXMLCheckHandler
    {
        /// <summary>
        /// Determine if the language applies.
        /// </summary>
        /// <param name="langID">The languageID.</param>
        /// <returns>The result.</returns>
        bool IsTargetLangApp(string langID);

        /// <summary>
        /// Determines whether the specified required information is target app.
        /// </summary>
        /// <param name="appID">The application ID.</param>
        /// <returns>The result.</returns>
        bool IsRequiredApp(string appID);

        /// <summary>
        /// Determines whether the specified application is an exception target.
        /// </summary>
        /// <param name="appID">The application ID.</param>
        /// <returns>The result.</returns>
        bool IsIgnoreApp(string appID);

        /// <summary>
        /// Determines whether OS is supported or not.
        /// </summary>
        /// <param name="supportedOSInfo">List of support OS.</param>
        /// <returns>Return ture if it is within the range.</returns>
        bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfo);
    }
}
