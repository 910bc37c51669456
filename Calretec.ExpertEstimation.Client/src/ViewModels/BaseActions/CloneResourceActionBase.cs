/*
 * Generic base for a ribbon action bound to Ctrl+Alt+R and run in the background with a progress
 * caption. It clones the resource behind a single selected row. Derived classes fill SelectedItems
 * and turn the new resource id into a reversible operation. The base class validates the
 * selection, looks up the local resource and cancels any edit in this lock scope. It then shows
 * the clone dialog on the UI thread and, on confirmation, asks the resource provider to clone with
 * the dialog's values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions;

[Shortcut(ModifierKeys.Control | ModifierKeys.Alt, Key.R)]
[ExecutesInBackground("Cloning resource...")]
public abstract class CloneResourceActionBase<TViewModel> : ReadOnlyAwareReversibleActionBase
    where TViewModel : IHaveAResourceId
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IResourceProvider _resourceProvider;
    private readonly IModalDialogProvider _modalDialogProvider;
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
    private readonly CriteriaFactory<ResourceCategoryLookupItemViewModel> _criteriaFactory;
    private readonly CloneResourceViewModel.CloneFactory _cloneResourceViewModelFactory;
    protected readonly ICostEstimateClientHelperService CostEstimateClientHelperService;
    /// <summary>
    /// Set by derived classes; null or empty means nothing is selected.
    /// </summary>
    protected TViewModel[]? SelectedItems;

    protected CloneResourceActionBase(IClientEventBroker clientEventBroker,
        IResourceProvider resourceProvider,
        IModalDialogProvider modalDialogProvider,
        ISecurityProvider securityProvider,
        ICurrentProjectInformationProvider currentProjectInformationProvider,
        CriteriaFactory<ResourceCategoryLookupItemViewModel> criteriaFactory,
        CloneResourceViewModel.CloneFactory cloneResourceViewModelFactory,
        IProductEditionProvider productEditionProvider,
        ICostEstimateClientHelperService costEstimateClientHelperService) : base(securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
        _resourceProvider = resourceProvider;
        _modalDialogProvider = modalDialogProvider;
        _currentProjectInformationProvider = currentProjectInformationProvider;
        _criteriaFactory = criteriaFactory;
        _cloneResourceViewModelFactory = cloneResourceViewModelFactory;
        CostEstimateClientHelperService = costEstimateClientHelperService;
    }

    public override IEnumerable<string> CanExecuteFailedReasons
    {
        get
        {
            foreach (var canExecuteFailedReason in base.CanExecuteFailedReasons)
            {
                yield return canExecuteFailedReason;
            }

            if (this.SelectedItems.IsNullOrEmpty())
            {
                yield return Properties.Resources.NoItemSelectedErrorMessage;
            }
            else
            {
                // Counts only non-null items that carry a ResourceId. Example: three rows
                // selected, one with a resource, gives a count of 1 and no reason. BuildOperation
                // still stops in that case because it requires exactly one selected item.
                var selectedItemCount = this.SelectedItems.WithoutNullElements().Count(i => i.ResourceId != null);

                if (selectedItemCount > 1)
                {
                    yield return Properties.Resources.CannotEditMultipleResourcesErrorMessage;
                }
                else if (selectedItemCount == 0)
                {
                    yield return Properties.Resources.ItemDoesntHaveAResourceErrorMessage;
                }
            }
        }
    }

    public override IReversibleOperation BuildOperation()
    {
        // Stricter than CanExecuteFailedReasons: exactly one item must be selected and it must
        // have a ResourceId, otherwise the operation stops.
        if (this.SelectedItems.IsNullOrEmpty() || this.SelectedItems.Length != 1 || !this.SelectedItems.First().ResourceId.HasValue)
        {
            return ReversibleOperationBase.Stop;
        }

        var selectedItem = this.SelectedItems.First();
        // The resource must exist among the local resources; a missing id yields the default value
        // and the action stops.
        var resource = _resourceProvider.GetLocalResourcesById().GetValueOrDefault(selectedItem.ResourceId!.Value);

        if (resource.IsNull())
        {
            return ReversibleOperationBase.Stop;
        }

        var cloneResourceViewModel = _cloneResourceViewModelFactory(resource, _criteriaFactory);

        // Cancels any edit in progress in this lock scope before the dialog opens.
        _clientEventBroker.PublishClientMessage(new CancelEditClientMessage(this.LockScope));

        var result = ReversibleOperationBase.Stop;
        var cloneConfirmed = false;

        // The action runs in the background, so the modal dialog is marshalled to the UI thread; a
        // null dialog result counts as not confirmed.
        Caliburn.Micro.Execute.OnUIThread(() => cloneConfirmed = _modalDialogProvider.ShowModal(cloneResourceViewModel) ?? false);

        if (cloneConfirmed)
        {
            try
            {
                // The DTO is built from the dialog's values together with the current project
                // source.
                var newResourceId = _resourceProvider.CloneResourceWithDto(selectedItem.ResourceId.Value, cloneResourceViewModel.ToDto(_currentProjectInformationProvider.CreateProjectSource()));
                result = this.GenerateReversibleOperation(newResourceId, selectedItem);
            }
            catch (ExpertEstimationException expEx)
            {
                // Shows the inner exception's message when there is one, otherwise the exception's
                // own message. Only ExpertEstimationException is caught; other exceptions
                // propagate.
                Alert.OfError("Cloning Resource", expEx.InnerException == null ? expEx.Message : expEx.InnerException.Message, expEx);
                result = ReversibleOperationBase.Stop;
            }
        }
        else
        {
            // Dialog cancelled: returns Stop without cloning.
            return result;
        }

        return result;
    }

    /// <summary>
    /// Called only after a successful clone, with the id returned by CloneResourceWithDto and the
    /// single selected item.
    /// </summary>
    protected abstract IReversibleOperation GenerateReversibleOperation(Guid newResourceId, TViewModel selectedItem);
}
