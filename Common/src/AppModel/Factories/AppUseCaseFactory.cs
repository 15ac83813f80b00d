using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.AppModel.Factories
{
    /// <summary>
    /// Creates the app use cases from four dictionaries: each app use case over its core use
    /// case, each core use case over its services, each service over its DLL wrappers, each
    /// wrapper with its constructor arguments. Every type is created once and shared, since the
    /// screens hand state on through the use cases and a wrapper holds one native library.
    /// <see cref="Cleanup"/> ends all it created.
    /// </summary>
    public class AppUseCaseFactory
    {
        private readonly object syncRoot = new object();

        private readonly IReadOnlyDictionary<Type, Type> useCaseTypeDictionary;

        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary;

        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary;

        private readonly IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary;

        // In creation order, so that cleanup can end the users before what they use.
        private readonly List<KeyValuePair<Type, object>> instances = new List<KeyValuePair<Type, object>>();

        /// <summary>
        /// Creates the factory over its dictionaries.
        /// </summary>
        /// <param name="useCaseTypeDictionary">App use case type to core use case type.</param>
        /// <param name="useCaseServiceTypeDictionary">Core use case type to its service types.</param>
        /// <param name="serviceDllWrapperTypeDictionary">Service type to its DLL wrapper types.</param>
        /// <param name="dllWrapperArgsDictionary">DLL wrapper type to its constructor arguments.</param>
        public AppUseCaseFactory(
            IReadOnlyDictionary<Type, Type> useCaseTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary)
        {
            this.useCaseTypeDictionary = useCaseTypeDictionary ?? new Dictionary<Type, Type>();
            this.useCaseServiceTypeDictionary = useCaseServiceTypeDictionary ?? new Dictionary<Type, IEnumerable<Type>>();
            this.serviceDllWrapperTypeDictionary = serviceDllWrapperTypeDictionary ?? new Dictionary<Type, IEnumerable<Type>>();
            this.dllWrapperArgsDictionary = dllWrapperArgsDictionary ?? new Dictionary<Type, IEnumerable<object>>();
        }

        /// <summary>
        /// Gives the app use case of the given type, creating it with its core use case, services
        /// and wrappers the first time.
        /// </summary>
        /// <param name="appUseCaseType">The app use case class.</param>
        /// <returns>The app use case.</returns>
        public object GetAppUseCase(Type appUseCaseType)
        {
            lock (this.syncRoot)
            {
                return this.GetOrCreate(appUseCaseType, () =>
                {
                    // An app use case without a row gets no core use case.
                    object useCase = this.useCaseTypeDictionary.TryGetValue(appUseCaseType, out Type useCaseType) && useCaseType != null
                        ? this.GetUseCase(useCaseType)
                        : null;
                    return Activator.CreateInstance(appUseCaseType, new object[] { useCase });
                });
            }
        }

        /// <summary>
        /// Ends all it created, users before what they use: app use cases, core use cases,
        /// services, then the wrappers that can be disposed.
        /// </summary>
        public virtual void Cleanup()
        {
            List<KeyValuePair<Type, object>> created;
            lock (this.syncRoot)
            {
                created = new List<KeyValuePair<Type, object>>(this.instances);
                this.instances.Clear();
            }

            var objects = created.Select(c => c.Value).Reverse().ToList();
            foreach (var appUseCase in objects.OfType<AppUseCaseBase>())
            {
                appUseCase.Terminate();
            }

            foreach (var useCase in objects.OfType<UseCaseBase>())
            {
                useCase.Terminate();
            }

            foreach (var service in objects.OfType<ServiceBase>())
            {
                service.Terminate();
            }

            foreach (var dllWrapper in objects.OfType<DllWrapperBase>().OfType<IDisposable>())
            {
                dllWrapper.Dispose();
            }

            CrossModelHandler.TraceLog("Cleaned up " + created.Count + " use cases, services and wrappers");
        }

        private object GetUseCase(Type useCaseType)
        {
            return this.GetOrCreate(useCaseType, () =>
            {
                var services = this.CreateList(this.useCaseServiceTypeDictionary, useCaseType, this.GetService);
                return Activator.CreateInstance(useCaseType, new object[] { services });
            });
        }

        private object GetService(Type serviceType)
        {
            return this.GetOrCreate(serviceType, () =>
            {
                var dllWrappers = this.CreateList(this.serviceDllWrapperTypeDictionary, serviceType, this.GetDllWrapper);
                return Activator.CreateInstance(serviceType, new object[] { dllWrappers });
            });
        }

        private object GetDllWrapper(Type dllWrapperType)
        {
            return this.GetOrCreate(dllWrapperType, () =>
            {
                // A wrapper with arguments takes them as one object array; others have no parameters.
                if (this.dllWrapperArgsDictionary.TryGetValue(dllWrapperType, out IEnumerable<object> args) && args != null)
                {
                    return Activator.CreateInstance(dllWrapperType, new object[] { args.ToArray() });
                }

                return Activator.CreateInstance(dllWrapperType);
            });
        }

        private List<object> CreateList(IReadOnlyDictionary<Type, IEnumerable<Type>> dictionary, Type key, Func<Type, object> create)
        {
            if (!dictionary.TryGetValue(key, out IEnumerable<Type> types) || types == null)
            {
                return new List<object>();
            }

            return types.Select(create).ToList();
        }

        private object GetOrCreate(Type type, Func<object> create)
        {
            foreach (var instance in this.instances)
            {
                if (instance.Key == type)
                {
                    return instance.Value;
                }
            }

            object created = create();
            this.instances.Add(new KeyValuePair<Type, object>(type, created));
            CrossModelHandler.TraceLog("Created " + type.Name);
            return created;
        }
    }
}
