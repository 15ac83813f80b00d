using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.ViewModel.Factories
{
    /// <summary>
    /// Creates the view model of a screen by its class name, with the app use cases that the
    /// screen's row lists and the route navigator of that row.
    /// </summary>
    public class ViewModelFactory : IViewModelFactory
    {
        private readonly object syncRoot = new object();

        private readonly IReadOnlyDictionary<Type, Type> viewModelRouteNavigatorTypeDictionary;

        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary;

        private readonly AppUseCaseFactory appUseCaseFactory;

        private readonly List<IViewModelBase> createdViewModels = new List<IViewModelBase>();

        /// <summary>
        /// Creates the factory over the screens' rows.
        /// </summary>
        /// <param name="viewModelRouteNavigatorTypeDictionary">View model class to its route navigator class (or null).</param>
        /// <param name="viewModelUseCaseTypeDictionary">View model class to its app use case classes (or null).</param>
        /// <param name="appUseCaseFactory">Creates the app use cases.</param>
        public ViewModelFactory(IReadOnlyDictionary<Type, Type> viewModelRouteNavigatorTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary, AppUseCaseFactory appUseCaseFactory)
        {
            this.viewModelRouteNavigatorTypeDictionary = viewModelRouteNavigatorTypeDictionary ?? new Dictionary<Type, Type>();
            this.viewModelUseCaseTypeDictionary = viewModelUseCaseTypeDictionary ?? new Dictionary<Type, IEnumerable<Type>>();
            this.appUseCaseFactory = appUseCaseFactory;
        }

        /// <summary>
        /// The window the view models navigate, close and show popups through.
        /// </summary>
        public IWindowHandler WindowHandler
        {
            get => CommonViewModel.WindowHandler;
            set => CommonViewModel.WindowHandler = value;
        }

        /// <summary>
        /// Class name of the first screen's view model: the first row of the route navigator dictionary.
        /// </summary>
        public string TopViewModelName => this.viewModelRouteNavigatorTypeDictionary.Keys.FirstOrDefault()?.Name;

        /// <summary>
        /// Creates the view model of a screen with its app use cases and its route navigator.
        /// </summary>
        /// <param name="viewModelName">Class name of the view model.</param>
        /// <returns>The view model.</returns>
        public IViewModelBase CreateInstance(string viewModelName)
        {
            var viewModelType = this.viewModelUseCaseTypeDictionary.Keys.Concat(this.viewModelRouteNavigatorTypeDictionary.Keys)
                .FirstOrDefault(t => t.Name == viewModelName);
            if (viewModelType == null)
            {
                throw new ArgumentException("No view model is named " + viewModelName, nameof(viewModelName));
            }

            object[] appUseCases = this.viewModelUseCaseTypeDictionary.TryGetValue(viewModelType, out IEnumerable<Type> useCaseTypes) && useCaseTypes != null
                ? useCaseTypes.Select(t => this.appUseCaseFactory.GetAppUseCase(t)).ToArray()
                : new object[0];

            var viewModel = CreateViewModel(viewModelType, appUseCases);

            if (this.viewModelRouteNavigatorTypeDictionary.TryGetValue(viewModelType, out Type routeNavigatorType) && routeNavigatorType != null
                && viewModel is CommonViewModel commonViewModel)
            {
                commonViewModel.RouteNavigator = (RouteNavigatorBase)Activator.CreateInstance(routeNavigatorType);
            }

            lock (this.syncRoot)
            {
                this.createdViewModels.Add(viewModel);
            }

            CrossModelHandler.TraceLog("Created " + viewModelName);
            return viewModel;
        }

        /// <summary>
        /// Ends the screens it created and the use cases behind them.
        /// </summary>
        public void Cleanup()
        {
            List<IViewModelBase> viewModels;
            lock (this.syncRoot)
            {
                viewModels = new List<IViewModelBase>(this.createdViewModels);
                this.createdViewModels.Clear();
            }

            foreach (var viewModel in viewModels)
            {
                viewModel.Dispose();
            }

            this.appUseCaseFactory?.Cleanup();
        }

        // The screens' constructors take the use cases as an object array and may have an
        // optional caller path after it, which reflection does not fill by itself.
        private static IViewModelBase CreateViewModel(Type viewModelType, object[] appUseCases)
        {
            var constructor = viewModelType.GetConstructors()
                .FirstOrDefault(c => c.GetParameters().Length > 0
                    && c.GetParameters()[0].ParameterType == typeof(object[])
                    && c.GetParameters().Skip(1).All(p => p.IsOptional));
            if (constructor == null)
            {
                throw new MissingMethodException(viewModelType.FullName, ".ctor(object[])");
            }

            var args = new object[] { appUseCases }.Concat(constructor.GetParameters().Skip(1).Select(p => p.DefaultValue)).ToArray();
            try
            {
                return (IViewModelBase)constructor.Invoke(args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                // The screen's own exception tells more than the reflection wrapper.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
