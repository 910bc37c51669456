using System.Collections.Generic;
using Autofac;
using Autofac.Core;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using IoC = Calretec.ExpertEstimation.ClientInfrastructure.IoC;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// The tabs of the shell, one active at a time: each is a screen in its ribbon container,
    /// resolved in its own tracked lifetime scope under the workspace's scope.
    /// </summary>
    public class WorkspaceViewModel : Conductor<RibbonContainerViewModel>.Collection.OneActive
    {
        private readonly ILifetimeScope _lifetimeScope;

        public WorkspaceViewModel(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
        }

        /// <summary>
        /// Resolves the screen in a new scope (returned, so its owner can end it when the screen
        /// closes); the screen's view is resolved in the same scope.
        /// </summary>
        public T ResolveViewModel<T>(IEnumerable<Parameter> parameters, out ILifetimeScope viewModelScope) where T : ViewModel
        {
            viewModelScope = IoC.BeginNewTrackedLifetimeScope(_lifetimeScope);
            AppBootstrapper.SetLifetimeScopeForViewModel(typeof(T), viewModelScope);
            return viewModelScope.Resolve<T>(parameters);
        }
    }
}
