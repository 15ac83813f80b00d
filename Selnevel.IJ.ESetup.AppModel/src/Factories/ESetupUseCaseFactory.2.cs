/*
 * Builds use case objects through AppUseCaseFactory by passing on four type tables unchanged: use
 * case to implementation, implementation to services, service to DLL wrappers, and DLL wrapper to
 * constructor arguments. These have the same shapes as the static tables in AppModelDictionaries,
 * and the class adds no construction logic of its own.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.AppModel.Interfaces.Traits.AutoLoggers;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.Classes.CoreObjects;
using Selnevel.EP.Setup.UseCase.AddonPreparation;
using Selnevel.EP.Setup.UseCase.InitialSetup;
using Selnevel.EP.Setup.UseCase.MyPreparation;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.DriverSetup;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Selnevel.IJ.ESetup.AppModel.ESetupUseCases;

namespace Selnevel.IJ.ESetup.AppModel.Factories
{
    /// <summary>
    /// This class coordinates the construction of Application Service Layer use cases.
    /// </summary>
    public class ESetupUseCaseFactory : AppUseCaseFactory
    {
        /// <summary>
        /// 此クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ESetupUseCaseFactory(
            IReadOnlyDictionary<Type, Type> useCaseTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<object?>> dllWrapperArgsDictionary)
            : base(useCaseTypeDictionary, useCaseServiceTypeDictionary, serviceDllWrapperTypeDictionary, dllWrapperArgsDictionary)
        {
        }

        /// <summary>
        /// Only forwards to the base cleanup, so all release behaviour is the base class's.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
