namespace Selnevel.IJ.Setup.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.CoreHandlers;
    using Selnevel.IJ.Setup.Core.IServices;

    /// <summary>
    /// This class is the service to handle API from other application.
    /// </summary>
    public class ExecuteApiService : ServiceBase, IExecuteApiService
    {
        /// <summary>
        /// The API Handler.
        /// </summary>
        private readonly Selnevel.IJ.Setup.Core.ICoreHandlers.IApiHandler apiHandler;

        /// <summary>
        /// Initializes a new instance of the ExecuteApiService Class.
        /// </summary>
        /// <param name="dllWrapperList">List of DllWrapper</param>
        public ExecuteApiService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            this.apiHandler = LoggerFactory.CreateAutoLogger<ApiHandler>(new ApiHandler(dllWrapperList));
        }

        /// <summary>
        /// Execute particular API.
        /// </summary>
        /// <param name="typeName">The interface Name.</param>
        /// <param name="apiName">The method name of interface.</param>
        /// <param name="paramStr">The parameter(Seperated by csv).</param>
        /// <param name="genericTypeStr">The generic type name of the method.</param>
        /// <returns>Execute result Dictionary.</returns>
        public IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr)
        {
            // Common type names are matched by short name (for example "String", "UInt32",
            // "Int64"); anything else must be a name Type.GetType can resolve, otherwise the
            // non-generic path is used.
            Type genericType = null;
            if (!string.IsNullOrEmpty(genericTypeStr))
            {
                if (genericTypeStr == typeof(string).Name)
                {
                    genericType = typeof(string);
                }
                else if (genericTypeStr == typeof(uint).Name)
                {
                    genericType = typeof(uint);
                }
                else if (genericTypeStr == typeof(long).Name)
                {
                    genericType = typeof(long);
                }
                else
                {
                    genericType = Type.GetType(genericTypeStr);
                }
            }

            if (genericType == null)
            {
                // An unresolved or empty generic type name falls back to the non-generic overload
                // instead of failing.
                return this.ExecuteAPI(typeName, apiName, paramStr);
            }

            var argTypes = new Type[] { typeof(string), typeof(string), typeof(string) };
            // The private generic ExecuteAPI<T> is looked up by reflection and closed over
            // genericType, since T is only known at run time as a string.
            var methodInfo = this.GetGenericApiMethodInfo(argTypes, genericType);
            // A null MethodInfo yields a null result rather than an exception; the cast also
            // returns null for any non-dictionary result.
            var result = methodInfo?.Invoke(this, new object[] { typeName, apiName, paramStr });

            return result as IReadOnlyDictionary<string, object>;
        }

        /// <summary>
        /// Executes the API.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Dictionary of the result of API</returns>
        public IReadOnlyDictionary<string, object> ExecuteAPI(IReadOnlyDictionary<string, object> request)
        {
            // Request parsing fails closed: an invalid request is logged and answered with null.
            if (!ApiHandler.AnalyzeRequest(request, out string typeName, out string apiName, out object[] paramArray, out Type genericType))
            {
                CrossModelHandler.TraceLog("Request is Invalid");
                return null;
            }

            if (genericType == null)
            {
                return this.ExecuteAPI(typeName, apiName, paramArray);
            }

            // Argument types must match the object[] overload exactly so the lookup picks it and
            // not the string overload.
            var argTypes = new Type[] { typeof(string), typeof(string), typeof(object[]) };
            var methodInfo = this.GetGenericApiMethodInfo(argTypes, genericType);
            var result = methodInfo?.Invoke(this, new object[] { typeName, apiName, paramArray });

            return result as IReadOnlyDictionary<string, object>;
        }

        /// <summary>
        /// get the Generic Api MethodInfo.
        /// </summary>
        /// <param name="argTypes">Method's arg types</param>
        /// <param name="genericType">Generic type</param>
        /// <returns>MethodInfo</returns>
        private MethodInfo GetGenericApiMethodInfo(Type[] argTypes, Type genericType)
        {
            if (genericType == null)
            {
                throw new ArgumentNullException(nameof(genericType));
            }

            return ApiHandler.GetApiMethodInfo(this.GetType(), "ExecuteAPI", argTypes, genericType);
        }

        /// <summary>
        /// Execute particular API.
        /// </summary>
        /// <param name="typeName">The interface Name.</param>
        /// <param name="apiName">The method name of interface.</param>
        /// <param name="paramStr">The parameter(Seperated by csv).</param>
        /// <returns>Execute result Dictionary.</returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, string paramStr)
        {
            // Null generic type means parameters are converted without a type hint.
            var paramArray = ApiHandler.ConvertParamStrToObject(apiName, paramStr, null);

            return this.ExecuteAPI(typeName, apiName, paramArray);
        }

        /// <summary>
        /// Execute particular API.
        /// </summary>
        /// <typeparam name="T">The generic type.</typeparam>
        /// <param name="typeName">The interface Name.</param>
        /// <param name="apiName">The method name of interface.</param>
        /// <param name="paramStr">The parameter(Seperated by csv).</param>
        /// <returns>Execute result Dictionary.</returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI<T>(string typeName, string apiName, string paramStr)
        {
            var paramArray = ApiHandler.ConvertParamStrToObject(apiName, paramStr, typeof(T));

            return this.ExecuteAPI<T>(typeName, apiName, paramArray);
        }

        /// <summary>
        /// Execute particular API.
        /// </summary>
        /// <param name="typeName">The interface Name.</param>
        /// <param name="apiName">The method name of interface.</param>
        /// <param name="paramArray">The parameter array.</param>
        /// <returns>Execute result Dictionary.</returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI(string typeName, string apiName, object[] paramArray)
        {
            // Parameters are passed by ref so output values written by the called API come back in
            // paramArray and are included in the result dictionary.
            var result = this.apiHandler.ExecuteAPI<object>(typeName, apiName, ref paramArray);

            return ApiHandler.CreateResultDictionary(result, paramArray);
        }

        /// <summary>
        /// Execute particular API.
        /// </summary>
        /// <typeparam name="T">The generic type.</typeparam>
        /// <param name="typeName">The interface Name.</param>
        /// <param name="apiName">The method name of interface.</param>
        /// <param name="paramArray">The parameter array.</param>
        /// <returns>Execute result Dictionary.</returns>
        private IReadOnlyDictionary<string, object> ExecuteAPI<T>(string typeName, string apiName, object[] paramArray)
        {
            // Same as the non-generic form, but T is forwarded so the handler can call a generic
            // method on the target interface.
            var result = this.apiHandler.ExecuteAPI<object, T>(typeName, apiName, ref paramArray);

            return ApiHandler.CreateResultDictionary(result, paramArray);
        }
    }
}
