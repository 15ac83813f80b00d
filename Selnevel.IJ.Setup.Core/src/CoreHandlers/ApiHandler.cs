using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using static System.Globalization.CultureInfo;
using static Selnevel.IJ.Common.Utility.CrossModelHandler;

namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    /// <summary>
    /// Dll API handler class.
    /// </summary>
    public class ApiHandler : IApiHandler
    {
        /// <summary>
        /// Wrapper instance.
        /// </summary>
        private readonly IEnumerable<object> dllWrapperList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiHandler"/> class.
        /// </summary>
        /// <param name="dllWrapperList">Dll wrapper instance list.</param>
        public ApiHandler(IEnumerable<object> dllWrapperList)
        {
            // The list is stored as given, not copied; wrappers are found in it by interface name
            // on each call.
            this.dllWrapperList = dllWrapperList;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Execute static API synchronously.
        /// </summary>
        /// <typeparam name="T">Return type.</typeparam>
        /// <param name="typeName">Class type name.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="args">API arguments.</param>
        /// <returns>A return value from API.</returns>
        [HandleProcessCorruptedStateExceptions]
        public T ExecuteAPI<T>(string typeName, string apiName, ref object[] args)
        {
            // Picks the first method with this name whose generic-ness matches; overloads are not
            // told apart here.
            return this.ExecuteAPI<T>(typeName, ref args, t => GetApiMethodInfo(t, apiName));
        }

        /// <summary>
        /// Execute static API with specified argument types synchronously.
        /// </summary>
        /// <typeparam name="T">Return type.</typeparam>
        /// <param name="typeName">Class type name.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="argTypes">API argument types for overloading.</param>
        /// <param name="args">API arguments.</param>
        /// <returns>A return value from API.</returns>
        [HandleProcessCorruptedStateExceptions]
        public T ExecuteAPI<T>(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            // A null type list would disable the parameter match and pick any overload, so it is
            // rejected.
            if (argTypes == null)
            {
                throw new ArgumentNullException(nameof(argTypes));
            }

            return this.ExecuteAPI<T>(typeName, ref args, t => GetApiMethodInfo(t, apiName, argTypes));
        }

        /// <summary>
        /// Execute static API with specified argument types synchronously.
        /// </summary>
        /// <typeparam name="T1">Return type.</typeparam>
        /// <typeparam name="T2">Generic type.</typeparam>
        /// <param name="typeName">Class type name.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="args">API arguments.</param>
        /// <returns>A return value from API.</returns>
        [HandleProcessCorruptedStateExceptions]
        public T1 ExecuteAPI<T1, T2>(string typeName, string apiName, ref object[] args)
        {
            // T2 is the type argument for a generic wrapper method; a non-generic method of the
            // same name is never chosen.
            return this.ExecuteAPI<T1>(typeName, ref args, t => GetApiMethodInfo(t, apiName, null, typeof(T2)));
        }

        /// <summary>
        /// Execute static API with specified argument types synchronously.
        /// </summary>
        /// <typeparam name="T1">Return type.</typeparam>
        /// <typeparam name="T2">Generic type.</typeparam>
        /// <param name="typeName">Class type name.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="argTypes">API argument types for overloading.</param>
        /// <param name="args">API arguments.</param>
        /// <returns>A return value from API.</returns>
        [HandleProcessCorruptedStateExceptions]
        public T1 ExecuteAPI<T1, T2>(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            if (argTypes == null)
            {
                throw new ArgumentNullException(nameof(argTypes));
            }

            return this.ExecuteAPI<T1>(typeName, ref args, t => GetApiMethodInfo(t, apiName, argTypes, typeof(T2)));
        }

        /// <summary>
        /// Execute static API synchronously.
        /// </summary>
        /// <param name="typeName">Class type name.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="args">API arguments.</param>
        [HandleProcessCorruptedStateExceptions]
        public void ExecuteAPI(string typeName, string apiName, ref object[] args)
        {
            // The result is discarded, so failures and null returns look alike to the caller.
            this.ExecuteAPI<object>(typeName, apiName, ref args);
        }

        /// <summary>
        /// Execute static API with specified argument types synchronously.
        /// </summary>
        /// <param name="typeName">Class type name.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="argTypes">API argument types for overloading.</param>
        /// <param name="args">API arguments.</param>
        [HandleProcessCorruptedStateExceptions]
        public void ExecuteAPI(string typeName, string apiName, Type[] argTypes, ref object[] args)
        {
            if (argTypes == null)
            {
                throw new ArgumentNullException(nameof(argTypes));
            }

            this.ExecuteAPI<object>(typeName, apiName, argTypes, ref args);
        }

        /// <summary>
        /// Get <see cref="MethodInfo"/> by specifying class type, API name.
        /// </summary>
        /// <param name="classType">Class type.</param>
        /// <param name="apiName">API name.</param>
        /// <returns><see cref="MethodInfo"/>.</returns>
        public static MethodInfo GetApiMethodInfo(Type classType, string apiName)
        {
            return GetApiMethodInfo(classType, apiName, null, null);
        }

        /// <summary>
        /// Get <see cref="MethodInfo"/> by specifying class type, API name and argument types.
        /// </summary>
        /// <param name="classType">Class type.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="argTypes">API argument types for overloading.</param>
        /// <returns><see cref="MethodInfo"/>.</returns>
        public static MethodInfo GetApiMethodInfo(Type classType, string apiName, Type[] argTypes)
        {
            return GetApiMethodInfo(classType, apiName, argTypes, null);
        }

        /// <summary>
        /// Get <see cref="MethodInfo"/> by specifying class type, API name and generic type.
        /// </summary>
        /// <param name="classType">Class type.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="genericType">Generic type.</param>
        /// <returns><see cref="MethodInfo"/>.</returns>
        public static MethodInfo GetApiMethodInfo(Type classType, string apiName, Type genericType)
        {
            return GetApiMethodInfo(classType, apiName, null, genericType);
        }

        /// <summary>
        /// Get <see cref="MethodInfo"/> by specifying class type, API name, argument types and generic type.
        /// </summary>
        /// <param name="classType">Class type.</param>
        /// <param name="apiName">API name.</param>
        /// <param name="argTypes">API argument types for overloading.</param>
        /// <param name="genericType">Generic type.</param>
        /// <returns><see cref="MethodInfo"/>.</returns>
        public static MethodInfo GetApiMethodInfo(Type classType, string apiName, Type[] argTypes, Type genericType)
        {
            // Every lookup is logged with the class and API name, even when nothing matches.
            TraceLog($"{classType?.Name}.{apiName}", nameof(GetApiMethodInfo));

            // Instance and non-public methods are included because wrappers are invoked on an
            // instance found at run time.
            const BindingFlags mFlags =
                BindingFlags.Static | BindingFlags.Public |
                BindingFlags.Instance | BindingFlags.NonPublic;

            // Because of TargetParameterCountException of some api, add parameters type condition.
            var methodInfo = classType?.GetMethods(mFlags);
            // Name comparison is ordinal and case-sensitive.
            var methods = methodInfo?.Where(m => m.Name == apiName);
            // A null argTypes matches any parameter list, so the first overload in reflection
            // order wins.
            var method = methods?.FirstOrDefault(m =>
                m.IsGenericMethod == (genericType != null) && IsTypesFitMethodParameters(argTypes, m.GetParameters()));

            // With no generic type the method is returned as found, possibly null.
            if (genericType == null)
            {
                return method;
            }

            // Closes the generic method over genericType; null stays null.
            return method?.MakeGenericMethod(genericType);
        }

        /// <summary>
        /// Convert string API arguments to object API arguments.
        /// </summary>
        /// <param name="apiName">API name.</param>
        /// <param name="paramStr">API arguments in string.</param>
        /// <param name="genericType">Generic type.</param>
        /// <returns>Object API arguments.</returns>
        public static object[] ConvertParamStrToObject(string apiName, string paramStr, Type genericType)
        {
            var paramArray = Array.Empty<object>();
            // Arguments arrive as one string split on the first character of the first delimiter
            // entry; a null paramStr leaves paramSplit null and every argument null.
            var paramSplit = paramStr?.Split(CoreConstants.ApiArgsDelimiters.FirstOrDefault()[0]);
            try
            {
                switch (apiName)
                {
                    // Each case must build its array in the exact order and types of the wrapper
                    // parameters, or the invoke fails.
                    case nameof(ICnwwapiWrapper.CnwwapiCreateRegKey):
                        {
                            var r = typeof(CnwwapiHkeyFlag);
                            var k = paramSplit?.ElementAtOrDefault(0);
                            // Enum.Parse throws on a null or unknown key name; the catch below
                            // then returns an empty array and the call goes ahead with no
                            // arguments.
                            var hkey = Enum.Parse(r, k);
                            var subKey = paramSplit?.ElementAtOrDefault(1);
                            paramArray = new object[]
                            {
                            hkey,
                            subKey,
                            };
                        }

                        break;
                    case nameof(ICnwwapiWrapper.CnwwapiSetRegMultiString):
                        {
                            var r = typeof(CnwwapiHkeyFlag);
                            var k = paramSplit?.ElementAtOrDefault(0);
                            var hkey = Enum.Parse(r, k);
                            var subKey = paramSplit?.ElementAtOrDefault(1);
                            var name = paramSplit?.ElementAtOrDefault(2);
                            var buffer = paramSplit?.ElementAtOrDefault(3);
                            // The fourth field is split again on the second delimiter set, so one
                            // request string can carry several multi-string entries.
                            var mString = buffer?.Split(CoreConstants.ApiArgsDelimiters.ElementAtOrDefault(1)[0]);
                            paramArray = new object[]
                            {
                            hkey,
                            subKey,
                            name,
                            mString,
                            };
                        }

                        break;
                    case nameof(ICnwwapiWrapper.CnwwapiSetRegValue):
                        {
                            var r = typeof(CnwwapiHkeyFlag);
                            var k = paramSplit?.ElementAtOrDefault(0);
                            var hkey = Enum.Parse(r, k);
                            var subKey = paramSplit?.ElementAtOrDefault(1);
                            var name = paramSplit?.ElementAtOrDefault(2);
                            var value = paramSplit?.ElementAtOrDefault(3);
                            // The generic type chooses the value conversion; a missing value
                            // parses as "0", and text that is not a number throws and empties the
                            // array.
                            if (genericType == typeof(uint))
                            {
                                var uintValue = uint.Parse(value ?? "0", InvariantCulture);
                                paramArray = new object[]
                                {
                                    hkey,
                                    subKey,
                                    name,
                                    uintValue,
                                };
                            }
                            else if (genericType == typeof(long))
                            {
                                var longValue = long.Parse(value ?? "0", InvariantCulture);
                                paramArray = new object[]
                                {
                                hkey,
                                subKey,
                                name,
                                longValue,
                                };
                            }
                            else
                            {
                                // Any other generic type passes the value through as a string,
                                // which may be null.
                                paramArray = new object[]
                                {
                                    hkey,
                                    subKey,
                                    name,
                                    value,
                                };
                            }
                        }

                        break;
                    case nameof(ICnwwapiWrapper.CnwwapiDeleteRegKey):
                        {
                            var r = typeof(CnwwapiHkeyFlag);
                            var k = paramSplit?.ElementAtOrDefault(0);
                            var hkey = Enum.Parse(r, k);
                            var subKey = paramSplit?.ElementAtOrDefault(1);
                            paramArray = new object[]
                            {
                            hkey,
                            subKey,
                            };
                        }

                        break;
                    case nameof(ICnwwapiWrapper.CnwwapiSHDeleteValue):
                        {
                            var r = typeof(CnwwapiHkeyFlag);
                            var k = paramSplit?.ElementAtOrDefault(0);
                            var hkey = Enum.Parse(r, k);
                            var subKey = paramSplit?.ElementAtOrDefault(1);
                            var value = paramSplit?.ElementAtOrDefault(2);
                            paramArray = new object[]
                            {
                            hkey,
                            subKey,
                            value,
                            };
                        }

                        break;
                    // Only the printer name is read; any extra fields are ignored.
                    case nameof(ICnwwapiWrapper.CnwwapiSetDefaultPrinter):
                        {
                            var printerName = paramSplit?.ElementAtOrDefault(0);
                            paramArray = new object[]
                            {
                            printerName,
                            };
                        }

                        // Unlisted API names fall through and return an empty array.
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; callers receive an empty array, not an exception.
                TraceLog(ex.Message, nameof(ConvertParamStrToObject));
            }

            return paramArray;
        }

        /// <summary>
        /// Create result for communication.
        /// </summary>
        /// <param name="result">The return value of IPC communication.</param>
        /// <param name="paramArray">The parameters of IPC communication.</param>
        /// <returns>Return a communication result dictionary.</returns>
        public static IReadOnlyDictionary<string, object> CreateResultDictionary(object result, object[] paramArray)
        {
            // Returns the result with the parameter array so ref and out values can travel back to
            // the requester.
            return new Dictionary<string, object>
            {
                {
                    CoreConstants.ProcessCommReturn,
                    result
                },
                {
                    CoreConstants.ProcessCommParams,
                    paramArray
                }
            };
        }

        /// <summary>
        /// Create request for communication.
        /// </summary>
        /// <param name="type">Class name.</param>
        /// <param name="api">API name.</param>
        /// <param name="paramArray">Array of arguments.</param>
        /// <param name="genericType">Generic type.</param>
        /// <returns>Return a communication request dictionary.</returns>
        public static IReadOnlyDictionary<string, object> CreateRequestDictionary(string type, string api, object[] paramArray, System.Type genericType)
        {
            // The four keys here must match those AnalyzeRequest reads on the other side.
            return new Dictionary<string, object>
            {
                {
                    CoreConstants.ProcessCommType,
                    type
                },
                {
                    CoreConstants.ProcessCommApi,
                    api
                },
                {
                    CoreConstants.ProcessCommParams,
                    paramArray
                },
                {
                    CoreConstants.ProcessCommGenericType,
                    genericType
                },
            };
        }

        /// <summary>
        /// Analyze request for communication.
        /// </summary>
        /// <param name="request">The communication request from server.</param>
        /// <param name="type">Class name.</param>
        /// <param name="api">API name.</param>
        /// <param name="paramArray">Array of arguments.</param>
        /// <param name="genericTypeStr">Generic type string.</param>
        /// <returns>True if the request was analyzed; false if the request is null.</returns>
        public static bool AnalyzeRequest(IReadOnlyDictionary<string, object> request, out string type, out string api, out object[] paramArray, out Type genericTypeStr)
        {
            // Every out value is null before any return, so callers never see stale data.
            type = null;
            api = null;
            paramArray = null;
            genericTypeStr = null;
            if (request == null)
            {
                return false;
            }

            // Missing keys or values of another type come back as null instead of throwing; only a
            // null request makes the method return false.
            type = request.ContainsKey(CoreConstants.ProcessCommType) ? request[CoreConstants.ProcessCommType] as string : null;
            api = request.ContainsKey(CoreConstants.ProcessCommApi) ? request[CoreConstants.ProcessCommApi] as string : null;
            genericTypeStr = request.ContainsKey(CoreConstants.ProcessCommGenericType) ? request[CoreConstants.ProcessCommGenericType] as Type : null;
            paramArray = request.ContainsKey(CoreConstants.ProcessCommParams) ? request[CoreConstants.ProcessCommParams] as object[] : null;

            // Parameters are joined with "/" only for the log.
            TraceLog($"{type}.{api}<{genericTypeStr}>({string.Join("/", paramArray ?? Array.Empty<object>())})", nameof(AnalyzeRequest));
            return true;
        }

        /// <summary>
        /// Execute API synchronously.
        /// </summary>
        /// <typeparam name="T">Type of the return value.</typeparam>
        /// <param name="typeName">Name of the class.</param>
        /// <param name="args">Arguments of the API.</param>
        /// <param name="makeMethodFunc">Function to make <see cref="MethodInfo"/>.</param>
        /// <returns>Return value of the API.</returns>
        [HandleProcessCorruptedStateExceptions]
        private T ExecuteAPI<T>(string typeName, ref object[] args, Func<Type, MethodInfo> makeMethodFunc)
        {
            // Get wrapper object
            var dllWrapper = this.dllWrapperList?.FirstOrDefault(w => w?.GetType()?.GetInterface(typeName ?? string.Empty) != null);
            // With no matching wrapper the type is null, lookup gives no method, and the call
            // returns default(T).
            var type = dllWrapper?.GetType();
            var apiMethod = makeMethodFunc.Invoke(type);

            // Execute API
            try
            {
                // A void method or null result becomes default(T), boxed; for a value type T this
                // unboxes to zero rather than throwing.
                var result = apiMethod?.Invoke(dllWrapper, args) ?? default(T);
                return (T)result;
            }
            catch (Exception ex)
            {
                // Reflection and cast errors, including those the attribute lets through from
                // native code, are logged and turned into default(T).
                TraceLog(ex.Message, nameof(ExecuteAPI));
                return default;
            }
        }

        /// <summary>
        /// Select <see cref="MethodInfo"/> is match method parameters.
        /// </summary>
        /// <param name="types">Types of API arguments.</param>
        /// <param name="methodParameters">Parameter info of <see cref="MethodInfo"/>.</param>
        /// <returns>Return wether the parameter info is fit the argument types.</returns>
        internal static bool IsTypesFitMethodParameters(IEnumerable<Type> types, IEnumerable<ParameterInfo> methodParameters)
        {
            // Null types means no overload filtering, so any parameter list fits.
            if (types == null)
            {
                return true;
            }

            var t = methodParameters?.ToList()?.ConvertAll(p => p.ParameterType);
            for (var i = 0; i < t?.Count; i++)
            {
                // Don't compare generic parameter. It will throws exception when invokes.
                if (t.ElementAtOrDefault(i).ContainsGenericParameters)
                {
                    continue;
                }

                // Types are compared position by position and exactly, so a base type or interface
                // in argTypes does not match a derived parameter.
                if (t.ElementAtOrDefault(i)?.Equals(types.ElementAtOrDefault(i)) != true)
                {
                    return false;
                }
            }

            // Counts must agree, so a shorter argTypes list that matches a prefix still fails.
            return t.Count == types.Count();
        }
    }
}
