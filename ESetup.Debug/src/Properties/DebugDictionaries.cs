using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.Debug.Offline;
using Selnevel.IJ.Setup.Net.Cnwhdl;

namespace Selnevel.IJ.ESetup.Debug.Properties
{
    /// <summary>
    /// The dictionaries the debug mode builds the use cases from in offline mode: those of the
    /// application, with the downloader served from the offline path in place of the network one.
    /// </summary>
    public static class DebugDictionaries
    {
        /// <summary>
        /// Use case to its services: offline mode keeps the application's services.
        /// </summary>
        public static IReadOnlyDictionary<Type, IEnumerable<Type>> OfflineUseCaseServiceTypeDictionary => AppModelDictionaries.UseCaseServiceTypeDictionary;

        /// <summary>
        /// Service to its DLL wrappers: the application's, with <see cref="OfflineCnwhdlWrapper"/>
        /// in place of <see cref="CnwhdlWrapper"/>.
        /// </summary>
        public static IReadOnlyDictionary<Type, IEnumerable<Type>> OfflineServiceDllWrapperTypeDictionary { get; } =
            AppModelDictionaries.ServiceDllWrapperTypeDictionary.ToDictionary(
                x => x.Key,
                x => (IEnumerable<Type>)x.Value.Select(t => t == typeof(CnwhdlWrapper) ? typeof(OfflineCnwhdlWrapper) : t).ToArray());
    }
}
