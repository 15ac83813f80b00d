/*
 * Checks how AppUseCaseFactory assembles an app use case from four tables: app use case to core
 * use case type, core use case to service types, service to wrapper types, and wrapper to
 * constructor arguments. The fake types keep their inputs in public properties and log their
 * Terminate calls in the static Terminated list. That lets the test see which instances were
 * shared and in what order Cleanup ended them. ViewModelTests builds on CreateFactory and
 * Terminated, which is why both are internal and static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.Core.ModelBase;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// The use-case factory builds each app use case over its core use case, services and
    /// wrappers, shares what two rows name, and ends all at cleanup.
    /// </summary>
    public class FactoryTests
    {
        /// <summary>
        /// Shared by both test classes and never reset by the factory; each test clears it before
        /// it counts Terminate calls.
        /// </summary>
        internal static readonly List<string> Terminated = new List<string>();

        public sealed class ArgWrapper : DllWrapperBase
        {
            /// <summary>
            /// The factory hands over the argument list given for this wrapper type as this array;
            /// the test expects exactly the listed items.
            /// </summary>
            public ArgWrapper(object[] objectArgs)
            {
                this.Args = objectArgs;
            }

            public object[] Args { get; }
        }

        public sealed class PlainWrapper : DllWrapperBase
        {
        }

        public sealed class SearchService : ServiceBase
        {
            public SearchService(IEnumerable<object> dllWrapperList)
                : base(dllWrapperList)
            {
                this.Wrappers = dllWrapperList.ToList();
            }

            public List<object> Wrappers { get; }

            public override void Terminate() => Terminated.Add(nameof(SearchService));
        }

        public class CoreUseCase : UseCaseBase
        {
            public CoreUseCase(IEnumerable<object> serviceList)
                : base(serviceList)
            {
                this.Services = serviceList.ToList();
            }

            public List<object> Services { get; }

            /// <summary>
            /// Uses the runtime type's name, so OtherCoreUseCase shows up under its own name.
            /// </summary>
            public override void Terminate() => Terminated.Add(this.GetType().Name);
        }

        public sealed class OtherCoreUseCase : CoreUseCase
        {
            public OtherCoreUseCase(IEnumerable<object> serviceList)
                : base(serviceList)
            {
            }
        }

        public interface IConnection
        {
            object Core { get; }
        }

        public sealed class ConnectionUseCase : AppUseCaseBase, IConnection
        {
            public ConnectionUseCase(object useCase)
                : base(useCase)
            {
            }

            public object Core => this.UseCase;

            public override void Terminate() => Terminated.Add(nameof(ConnectionUseCase));
        }

        /// <summary>
        /// Has no Terminate override, so it adds nothing to Terminated.
        /// </summary>
        public sealed class SetupUseCase : AppUseCaseBase
        {
            public SetupUseCase(object useCase)
                : base(useCase)
            {
            }

            public object Core => this.UseCase;
        }

        /// <summary>
        /// Both core use cases list SearchService and only ArgWrapper has arguments, so one factory
        /// shows a shared service as well as wrappers with and without constructor arguments.
        /// </summary>
        internal static AppUseCaseFactory CreateFactory()
        {
            return new AppUseCaseFactory(
                new Dictionary<Type, Type> { { typeof(ConnectionUseCase), typeof(CoreUseCase) }, { typeof(SetupUseCase), typeof(OtherCoreUseCase) } },
                new Dictionary<Type, IEnumerable<Type>> { { typeof(CoreUseCase), new[] { typeof(SearchService) } }, { typeof(OtherCoreUseCase), new[] { typeof(SearchService) } } },
                new Dictionary<Type, IEnumerable<Type>> { { typeof(SearchService), new[] { typeof(ArgWrapper), typeof(PlainWrapper) } } },
                new Dictionary<Type, IEnumerable<object>> { { typeof(ArgWrapper), new List<object> { "ESETUP" } } });
        }

        [Fact]
        public void UseCaseGetsItsCoreUseCaseServicesAndWrappersAndCleanupEndsThem()
        {
            Terminated.Clear();
            var factory = CreateFactory();

            var connection = (ConnectionUseCase)factory.GetAppUseCase(typeof(ConnectionUseCase));
            var setup = (SetupUseCase)factory.GetAppUseCase(typeof(SetupUseCase));

            // Single() also checks that the core use case got exactly the one listed service.
            var service = (SearchService)((CoreUseCase)connection.Core).Services.Single();
            Assert.IsType<OtherCoreUseCase>(setup.Core);
            // The second core use case receives the very SearchService instance made for the
            // first, not a new one.
            Assert.Same(service, ((CoreUseCase)setup.Core).Services.Single());
            Assert.Equal(new object[] { "ESETUP" }, ((ArgWrapper)service.Wrappers[0]).Args);
            // Wrappers arrive in the order listed for the service: ArgWrapper first, PlainWrapper
            // second.
            Assert.IsType<PlainWrapper>(service.Wrappers[1]);
            // A second request for the same app use case type returns the instance already made.
            Assert.Same(connection, factory.GetAppUseCase(typeof(ConnectionUseCase)));

            factory.Cleanup();
            // The expected order: the app use case first, then the core use cases with
            // OtherCoreUseCase (made second) before CoreUseCase, and the shared service last and
            // only once.
            Assert.Equal(new[] { nameof(ConnectionUseCase), nameof(OtherCoreUseCase), nameof(CoreUseCase), nameof(SearchService) }, Terminated);
        }
    }
}
