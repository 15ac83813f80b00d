using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// This class provides the interface of ExecuteApiService.
    /// </summary>
    public interface IExecuteApiService
    {
        /// <summary>
        /// Runs the API named by type and method, taking arguments and generic type as strings; the
        /// result is returned as a dictionary.
        /// </summary>
        IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr);

        /// <summary>
        /// Same as the other overload, with the whole request passed as one dictionary.
        /// </summary>
        IReadOnlyDictionary<string, object> ExecuteAPI(IReadOnlyDictionary<string, object> request);
    }
}
