/*
 * Provides the cost estimate editor for one overhead cost schedule item by plugging
 * overhead-specific services, requests and enum values into the shared schedule-item estimate base
 * class. The constructor forwards most dependencies to the base and keeps a few for its own use.
 * Saving sends the estimate update first. Only when a state change is supplied does it send a
 * separate item-state request, and each failed item in that request becomes an error alert. The
 * class also answers event broker traffic: it reports its schedule item id, opens managed defines,
 * and recalculates when direct cost schedule results or user column values change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.HelperServices.AddResource;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostEstimate;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewActivators.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixLookup;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Functions.FunctionMetadata.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.OverheadCostSchedule.CostEstimate;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;

/// <summary>
/// Opening this view requires EditCostEstimatePrivilege, and it is displayed with the view
/// registered for CostEstimateViewModel rather than a view of its own.
/// </summary>
[PrivilegeAttribute(typeof(EditCostEstimatePrivilege))]
[ViewIdAttribute("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
[ViewModelSavvyHelpTarget(ClientInfrastructure.Enums.SavvyHelp.SavvyHelpTarget.CostEstimateWindow)]
[UseView(typeof(CostEstimateViewModel))]
public class OverheadCostScheduleItemCostEstimateViewModel : ScheduleItemCostEstimateViewModel,
    IHaveSearchArea,
    IMatchActivationContext,
    IHandle<NavigateToManagedDefineClientMessage>,
    IHandle<GetCostEstimateScheduleItemIdClientRequest>,
    IHandle<DirectCostScheduleResultsCalculatedClientMessage>,
    IHandle<DirectCostScheduleItemUserColumnValuesChangedClientMessage>
{
    /// <summary>
    /// Kept here, as well as being passed to the base, because AutomaticallyAddFirstLine builds its
    /// seed line with it.
    /// </summary>
    private readonly CostEstimateLineViewModel.Factory _lineItemFactory;
    /// <summary>
    /// Read by AutomaticallyAddFirstLine to pick the estimate mode of the first line.
    /// </summary>
    private readonly IUserPreferenceStore _userPreferenceStore;
    /// <summary>
    /// Used only by SaveEstimate, to send item-state changes for overhead schedule items.
    /// </summary>
    private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
    private readonly IContextualViewActivator<OverheadCostScheduleEstimateManagedDefineActivationContext> _managedDefinesActivator;

    /// <summary>
    /// The base receives its arguments in a different order from this parameter list.
    /// overheadCostScheduleCommandService and managedDefineActivator are not forwarded and are only
    /// stored here. activationContext defaults to null when none is supplied.
    /// </summary>
    public OverheadCostScheduleItemCostEstimateViewModel(
        CostEstimateLineViewModel.Factory lineItemFactory,
        IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
        CostEstimateClientSideCalculator.Factory costEstimateCalculator,
        IFormulaFactory<CostEstimateLineCalculationContext> formulaFactory,
        ITagsProvider tagsProvider,
        IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
        CostEstimatePropertiesViewModel.Factory propertiesPanelFactory,
        CostEstimateFunctionMetadataProvider.Factory functionMetadataProviderFactory,
        QuestionDefinesDataModel.Factory questionDefinesDataModelFactory,
        ManagedDefinesDataModel.Factory managedDefinesDataModelFactory,
        ISharedViewModelLockBehaviour viewModelLockBehaviour,
        IResourceProvider resourceProvider,
        IClientEventBroker clientEventBroker,
        IMatrixProvider matrixProvider,
        IUserSettingsProvider userSettingsProvider,
        ICurrentProjectInformationProvider currentProjectInformationProvider,
        ICostEstimateProvider costEstimateProvider,
        ICostEstimateCommandService costEstimateCommandService,
        IInteractiveAddResourceHelper interactiveAddResourceHelper,
        IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
        ICostScheduleItemDataModel costScheduleItem,
        CostScheduleType scheduleType,
        IProductEditionProvider productEditionProvider,
        IUserPreferenceStore userPreferenceStore,
        ISubcontractorComparisonProvider subcontractorComparisonProvider,
        IContextualViewActivator<ScheduleEstimateQuestionDefineActivationContext> questionDefineViewActivator,
        IContextualViewActivator<OverheadCostScheduleEstimateManagedDefineActivationContext> managedDefineActivator,
        ISecurityProvider securityProvider,
        CostEstimateDragDropManager dragDropManager,
        IActivationContextExecuter activationContextExecuter,
        ICostEstimateClientHelperService costEstimateClientHelperService,
        ResourceLookupViewModel.Factory resourceLookupViewModelFactory,
        FormattingViewModel.Factory formattingViewModelFactory,
        ResourceCategoryLookupViewModel.Factory resourceCategoryLookupViewModelFactory,
        IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
        CostEstimateAutosaver.Factory autosaveFactory,
        UserOptionsViewModel.Factory userOptionsViewModelFactory,
        MatrixItemLookupViewModel.Factory matrixItemLookupViewModelFactory,
        ILifetimeReference lifetimeReference,
        ILifetimeTracker lifetimeTracker,
        UpdateCostEstimateLineOperation.Factory updateCostEstimateLineOperationFactory,
        IActivationContext activationContext = null
    ) : base(
        lineItemFactory,
        clipboardContext,
        costEstimateCalculator,
        formulaFactory,
        tagsProvider,
        formulaTransformer,
        propertiesPanelFactory,
        functionMetadataProviderFactory,
        questionDefinesDataModelFactory,
        managedDefinesDataModelFactory,
        viewModelLockBehaviour,
        resourceProvider,
        clientEventBroker,
        matrixProvider,
        userSettingsProvider,
        currentProjectInformationProvider,
        interactiveAddResourceHelper,
        updateStrategies,
        costScheduleItem,
        scheduleType,
        productEditionProvider,
        userPreferenceStore,
        subcontractorComparisonProvider,
        questionDefineViewActivator,
        securityProvider,
        dragDropManager,
        costEstimateClientHelperService,
        activationContextExecuter,
        costEstimateProvider,
        costEstimateCommandService,
        resourceLookupViewModelFactory,
        formattingViewModelFactory,
        resourceCategoryLookupViewModelFactory,
        autosaveFactory,
        userOptionsViewModelFactory,
        matrixItemLookupViewModelFactory,
        lifetimeReference,
        lifetimeTracker,
        updateCostEstimateLineOperationFactory,
        activationContext)
    {
        _lineItemFactory = lineItemFactory;
        _userPreferenceStore = userPreferenceStore;
        _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
        _managedDefinesActivator = managedDefineActivator;
    }

    /// <summary>
    /// Tells the base that this estimate belongs to an overhead schedule, not a direct cost
    /// schedule.
    /// </summary>
    public override bool IsDirectCostSchedule => false;

    /// <summary>
    /// Satisfies IHaveSearchArea so that searches from this window target overhead cost estimates.
    /// </summary>
    public SearchArea WindowSearchArea => SearchArea.OverheadCostCostEstimates;

    protected override UserMacroSectionContext GetMacroSectionContext => UserMacroSectionContext.OverheadCostEstimate;

    protected override ProjectMessageSource ProjectMessageSource => ProjectMessageSource.OverheadCostEstimate;

    /// <summary>
    /// Seeds an empty estimate with one line that has a fresh Guid and LineNumber 1.
    /// </summary>
    protected override void AutomaticallyAddFirstLine()
    {
        // GetOrCreate means a user with no stored settings still gets a mode, taken from a newly
        // created settings model.
        var addMode = _userPreferenceStore.GetOrCreate<UserSettingsModel>().Options.CostEstimateOptions.CostScheduleEstimateMode;
        // The line is built with the current lock scope, matrix-item flag and schedule item
        // duration, and isUiOperation is true.
        var newLine = _lineItemFactory.Invoke(LockScope, new CostEstimateLineDataModel(new CostEstimateLineDto
        {
            Id = Guid.NewGuid(),
            LineNumber = 1
        }), addMode, isUiOperation: true, hasMatrixItem: HasMatrixItem, ScheduleItemDuration);

        // Adds straight to the backing collection, so the new line takes part in whatever the base
        // does with _costEstimateLines.
        _costEstimateLines.Add(newLine);
    }

    /// <summary>
    /// Blocks copying out of the grid when the copy action forbids it.
    /// </summary>
    public virtual IEnumerable<IResult> OnCopyingToClipboard(CopyingToClipboardEventArgs e)
    {
        // `is not true` treats a missing action (null) the same as CanExecute being false. In both
        // cases Handled becomes true, which stops the grid's own copy. Handled stays false only
        // when the action exists and allows copying.
        e.Handled = GetAction<CopyOverheadCostCostEstimateAction>()?.CanExecute is not true;
        // No Caliburn coroutine results are produced.
        return null;
    }

    /// <summary>
    /// Persists the estimate and then, if asked, changes the schedule item's state. The two
    /// requests are separate, so the estimate update is sent even if the later state change fails.
    /// </summary>
    protected override void SaveEstimate(UpdateCostEstimateDto costEstimate, ChangeScheduleItemState changeItemState = null)
    {
        // The estimate update is sent on every call, before any state handling.
        CostEstimateCommandService.UpdateOverheadCostScheduleItemCostEstimate(new()
        {
            ScheduleItemId = ScheduleItemId,
            UpdateCostEstimateDto = costEstimate,
        });

        // A null changeItemState means the caller wants no state change, so saving ends after the
        // estimate update.
        if (changeItemState is null) return;

        // Only the new ItemState from changeItemState is copied into the request; the target is
        // always this view model's ScheduleItemId.
        var changeItemStateRequestDto = new UpdateOverheadCostScheduleItemItemStatesRequestDto
        {
            Id = ScheduleItemId,
            ItemState = changeItemState.ItemState
        };

        // The service takes a batch, but here the batch always holds exactly one request.
        var itemStateResponse = _overheadCostScheduleCommandService.UpdateItemStates(new()
        {
            UpdateItemStatesRequests = new List<UpdateOverheadCostScheduleItemItemStatesRequestDto>
            {
                changeItemStateRequestDto
            }
        });

        // With no failures, nothing is reported.
        if (!itemStateResponse.FailedUpdatedItems.Any()) return;

        // Each failure produces its own alert. Key is the failed item's id and Value holds its
        // messages, which are joined with spaces. For example, Value ["Locked", "Retry"] gives
        // "... Id {id}. Locked Retry". A null Value yields nothing after the period.
        foreach (var failedUpdate in itemStateResponse.FailedUpdatedItems)
            Alert.OfError("Item State Change Error", $"Failed to update Schedule Item State with Id {failedUpdate.Key}. {string.Join(" ", failedUpdate.Value ?? Array.Empty<string>())}");
    }

    protected override CostEstimateSource GetEstimateSource => CostEstimateSource.OverheadCostSchedule;

    /// <summary>
    /// Navigation to the neighbouring item goes through a client request built from the current
    /// ScheduleItemId, so the answer comes from whatever handles that request type.
    /// </summary>
    protected override ICostScheduleItemDataModel GetPreviousCostScheduleItem()
    {
        return RequestScheduleItemModel<GetPreviousOverheadCostScheduleItemModelClientRequest>(new(ScheduleItemId));
    }

    /// <summary>
    /// Mirrors GetPreviousCostScheduleItem but uses the request for the next overhead item.
    /// </summary>
    protected override ICostScheduleItemDataModel GetNextCostScheduleItem()
    {
        return RequestScheduleItemModel<GetNextOverheadCostScheduleItemModelClientRequest>(new(ScheduleItemId));
    }

    protected override void RefreshFunctionMetadata()
    {
        // Builds the metadata context from the current parent quantities, defines, duration and
        // mode each time it runs, so the result follows the values at the moment of the call.
        FunctionMetadataProvider.LoadMetadata(new CostScheduleCostEstimateFunctionMetadataContext(ParentQuantity, ParentEstimatedQuantity, false, QuestionDefines, ManagedDefines, ParentDuration, Mode));
    }

    public override ICostEstimateDataModel GetCostEstimate(bool bypassCache = false)
    {
        // Overhead estimates come from a provider method of their own. bypassCache is passed
        // through unchanged.
        return CostEstimateProvider.GetOverheadCostEstimateDataModel(ScheduleItemId, bypassCache);
    }

    /// <summary>
    /// New layouts for this view start with the view id they were requested for and the shared
    /// default highlight.
    /// </summary>
    public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId) =>
        new OverheadCostScheduleItemCostEstimateViewLayoutModel
        {
            ViewId = viewId,
            Highlight = CommonConstants.Highlight
        };

    /// <summary>
    /// Returns true only when the context is the overhead item-estimate type and its
    /// CostScheduleItemId equals LockRecordId. Any other context type, including null, yields
    /// false.
    /// </summary>
    public bool MatchesActivationContext(IActivationContext activationContext) =>
        activationContext is OverheadScheduleItemCostEstimateActivationContext costEstimateActivationContext && LockRecordId == costEstimateActivationContext.CostScheduleItemId;

    public void Handle(NavigateToManagedDefineClientMessage message)
    {
        // If the managed defines action is not available, the message is ignored.
        GetAction<ViewOverheadScheduleManagedDefinesAction>()?.Execute();
    }

    public void Handle(GetCostEstimateScheduleItemIdClientRequest message)
    {
        // Fills the request in place, so whoever published it reads this item's id from the same
        // object once publishing returns.
        message.CostScheduleLineId = ScheduleItemId;
        // Marks the request as answered.
        message.IsHandled = true;
    }

    public void Handle(DirectCostScheduleResultsCalculatedClientMessage message)
    {
        // A change in direct cost schedule results triggers a recalculation of this estimate. The
        // message content is not read.
        Calculate();
    }

    public void Handle(DirectCostScheduleItemUserColumnValuesChangedClientMessage message)
    {
        // A change in user column values on a direct cost schedule item triggers the same
        // recalculation, again without reading the message.
        Calculate();
    }
}
