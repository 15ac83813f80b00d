using Core = Selnevel.IJ.Setup.Core;

namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    using Selnevel.IJ.Setup.Core.Properties;
    using System;

    /// <summary>
    /// The execute API handler interface.
    /// </summary>
    public interface IApiHandler
    {
        /// <summary>
        /// Execute API.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="typeName">The class name.</param>
        /// <param name="apiName">The api name.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>The object.</returns>
        T ExecuteAPI<T>(string typeName, string apiName, ref object[] args);

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="typeName">The class name.</param>
        /// <param name="apiName">The api name.</param>
        /// <param name="argTypes">The arguments types.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>The object.</returns>
        T ExecuteAPI<T>(string typeName, string apiName, System.Type[] argTypes, ref object[] args);

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <typeparam name="T1">The type 1.</typeparam>
        /// <typeparam name="T2">The type 2.</typeparam>
        /// <param name="typeName">The class name.</param>
        /// <param name="apiName">The api name.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>The object.</returns>
        T1 ExecuteAPI<T1, T2>(string typeName, string apiName, ref object[] args);

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <typeparam name="T1">The type 1.</typeparam>
        /// <typeparam name="T2">The type 2.</typeparam>
        /// <param name="typeName">The class name.</param>
        /// <param name="apiName">The api name.</param>
        /// <param name="argTypes">The arguments types.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>The object.</returns>
        T1 ExecuteAPI<T1, T2>(string typeName, string apiName, System.Type[] argTypes, ref object[] args);

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <param name="typeName">The class name.</param>
        /// <param name="apiName">The api name.</param>
        /// <param name="args">The arguments.</param>
        void ExecuteAPI(string typeName, string apiName, ref object[] args);

        /// <summary>
        /// Execute API.
        /// </summary>
        /// <param name="typeName">The class name.</param>
        /// <param name="apiName">The api name.</param>
        /// <param name="argTypes">The arguments types.</param>
        /// <param name="args">The arguments.</param>
        void ExecuteAPI(string typeName, string apiName, System.Type[] argTypes, ref object[] args);
    }
}
