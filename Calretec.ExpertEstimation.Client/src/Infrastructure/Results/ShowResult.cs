/*
 * Base coroutine result that creates a view model in its own Autofac lifetime scope and hands it
 * to a subclass to display. ExecuteAction starts a task that creates the view model, runs the
 * optional init action on the child and marshals ShowViewModel onto the UI thread. It then passes
 * the task's outcome to ProcessExecutionResult and returns a completion before any of this has
 * finished. Closing the created view model ends its event-broker subscriptions and disposes its
 * scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

public abstract class ShowResult<T> : ResultBase where T : ViewModel
{
    private readonly Action<T> _initAction;
    private readonly object[] _viewModelParameters;

    public ShellViewModel Shell { get; set; }
    /// <summary>
    /// Overwritten by each InitializeViewModel call; the deactivation handler disposes whichever
    /// scope was stored last.
    /// </summary>
    private ILifetimeScope _viewModelScope;

    protected ShowResult(Action<T> initAction, params object[] viewModelParameters)
    {
        _initAction             = initAction;
        _viewModelParameters    = viewModelParameters;
    }

    public abstract void ShowViewModel(RibbonContainerViewModel viewModel);

    public IClientEventBrokerSubscriptionTracker ClientEventBrokerSubscriptionTracker { get; set; }

    public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
    {
        TaskHelpers.RunAndCatchExceptions(() =>
        {
            var viewModel = InitializeViewModel();
            _initAction?.Invoke(viewModel.ChildViewModel as T);
            Caliburn.Micro.Execute.OnUIThread(() => ShowViewModel(viewModel));
        }).ContinueWith(result => ProcessExecutionResult(result, new CoroutineExecutionContext
        {
            Source = context.Source,
            Target = context.Target,
            View = context.View
        }));

        // Returned at once, so a caller continues without waiting for the view model to be shown.
        return new ResultCompletionEventArgs();
    }

    protected virtual RibbonContainerViewModel InitializeViewModel()
    {
        // The busy indicator stays up while the view model is resolved and is disposed on return
        // or on exception.
        using var spinner = new Busy("Loading...", true);

        try
        {
            var parameters = new List<Autofac.Core.Parameter>();

            if (_viewModelParameters != null)
            {
                // Each argument becomes a parameter keyed by its runtime type, so a null entry
                // throws here and is reported through the wrapping exception below.
                parameters.AddRange(_viewModelParameters.Select(p => new TypedParameter(p.GetType(), p)));
            }

            var viewModel = Shell.ActiveItem.ResolveViewModel<T>(parameters, out _viewModelScope);
            viewModel.Deactivated += ViewModelOnDeactivated;

            // The named parameter "childViewModel" must match the container's constructor
            // parameter name for the child to be injected.
            return _viewModelScope.Resolve<RibbonContainerViewModel>(new NamedParameter("childViewModel", viewModel));
        }
        catch (Exception e)
        {
            // Any resolution failure is rethrown with T's type name attached.
            throw new ExpertEstimationException("Failed to create viewmodel: " + typeof(T), e);
        }
    }

    private void ViewModelOnDeactivated(object sender, DeactivationEventArgs e)
    {
        // A deactivation that is not a close keeps the scope alive. On close, the handler detaches
        // itself so the scope is ended and disposed only once.
        if (e.WasClosed)
        {
            var viewModel = (ViewModel)sender;
            viewModel.Deactivated -= ViewModelOnDeactivated;

            ClientEventBrokerSubscriptionTracker.EndScope(_viewModelScope);
            _viewModelScope.Dispose();
        }
    }
}
