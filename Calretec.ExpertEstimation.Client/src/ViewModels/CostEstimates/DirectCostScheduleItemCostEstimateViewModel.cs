/*
 * Specializes the schedule item cost estimate view model for direct cost schedules. It supplies
 * the base class with the direct cost source, macro section, message source and layout model, and
 * loads estimates and neighbouring items through direct-cost calls. Saving sends the updated
 * estimate first and then, only when a state change is given, a one-item state update, raising an
 * error alert for each item that fails. It also answers broker requests for its schedule item id
 * and assigned matrix item, and matches activation contexts by cost schedule item id.
 */
#region

using Autofac.Features.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Functions.FunctionMetadata.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.DirectCostSchedule.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostEstimate;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewActivators.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixLookup;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Matrices;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// On top of the base view model's behaviour, the class handles four message types. Each
    /// handler sets IsHandled only when it has actually supplied its answer, so the matrix info
    /// handler can leave a request unanswered.
    /// </summary>
    [ViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52")]
    [UseView(typeof(CostEstimateViewModel))]
    [ViewModelSavvyHelpTarget(SavvyHelpTarget.CostEstimateWindow)]
    [Privilege(typeof(EditCostEstimatePrivilege))]
    public class DirectCostScheduleItemCostEstimateViewModel : ScheduleItemCostEstimateViewModel,
        IHaveSearchArea,
        IMatchActivationContext,
        IHandle<NavigateToManagedDefineClientMessage>,
        IHandle<GetCostEstimateScheduleItemIdClientRequest>,
        IHandle<HasMatrixItemClientRequest>,
        IHandle<GetMatrixInfoClientRequest>
    {
        /// <summary>
        /// Kept here as well as passed to the base because AutomaticallyAddFirstLine builds the
        /// first line itself.
        /// </summary>
        private readonly CostEstimateLineViewModel.Factory _lineItemFactory;
        /// <summary>
        /// Used only by SaveEstimate, for the item state update that follows the estimate update.
        /// </summary>
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly IContextualViewActivator<DirectCostScheduleEstimateManagedDefineActivationContext> _managedDefineViewActivator;
        /// <summary>
        /// Read in AutomaticallyAddFirstLine to pick the estimate mode for the first line.
        /// </summary>
        private readonly IUserPreferenceStore _userPreferenceStore;

        /// <summary>
        /// All dependencies except the direct cost command service and the managed define activator
        /// go to the base constructor. The base takes them in its own order, which is not this
        /// parameter order, so a new dependency must be placed by the base signature.
        /// activationContext may be omitted and then stays null.
        /// </summary>
        public DirectCostScheduleItemCostEstimateViewModel(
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
            Client.HelperServices.AddResource.IInteractiveAddResourceHelper interactiveAddResourceHelper,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            ICostScheduleItemDataModel costScheduleItem,
            CostScheduleType scheduleType,
            IProductEditionProvider productEditionProvider,
            IUserPreferenceStore userPreferenceStore,
            ISubcontractorComparisonProvider subcontractorComparisonProvider,
            IContextualViewActivator<ScheduleEstimateQuestionDefineActivationContext> questionDefineViewActivator,
            IContextualViewActivator<DirectCostScheduleEstimateManagedDefineActivationContext> managedDefineViewActivator,
            ISecurityProvider securityProvider,
            CostEstimateDragDropManager dragDropManager,
            IActivationContextExecuter activationContextExecuter,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            ResourceLookupViewModel.Factory resourceLookupViewModelFactory,
            FormattingViewModel.Factory formattingViewModelFactory,
            ResourceCategoryLookupViewModel.Factory resourceCategoryLookupViewModelFactory,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            CostEstimateAutosaver.Factory autosaveFactory,
            UserOptionsViewModel.Factory userOptionsViewModelFactory,
            MatrixItemLookupViewModel.Factory matrixItemLookupViewModelFactory,
            ILifetimeReference lifetimeReference,
            ILifetimeTracker lifetimeTracker,
            UpdateCostEstimateLineOperation.Factory updateCostEstimateLineOperationFactory,
            IActivationContext activationContext = null)
            : base(lineItemFactory,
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
                activationContext
            )
        {
            _lineItemFactory = lineItemFactory;
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _managedDefineViewActivator = managedDefineViewActivator;
            _userPreferenceStore = userPreferenceStore;
        }

        public override bool IsDirectCostSchedule => true;

        public SearchArea WindowSearchArea => SearchArea.DirectCostCostEstimates;

        protected override UserMacroSectionContext GetMacroSectionContext => UserMacroSectionContext.DirectCostEstimate;

        protected override ProjectMessageTypes.ProjectMessageSource ProjectMessageSource => ProjectMessageTypes.ProjectMessageSource.DirectCostEstimate;

        /// <summary>
        /// A context of any other type, including null, fails the pattern match and gives false. So
        /// only a direct schedule item context whose CostScheduleItemId equals Id selects this view
        /// model.
        /// </summary>
        public bool MatchesActivationContext(IActivationContext activationContext)
        {
            if (!(activationContext is DirectScheduleItemCostEstimateActivationContext castedActivationContext))
            {
                return false;
            }

            return Id == castedActivationContext.CostScheduleItemId;
        }

        /// <summary>
        /// Creates one line with LineNumber 1 and a fresh Guid, so the line has an id before it is
        /// ever saved.
        /// </summary>
        protected override void AutomaticallyAddFirstLine()
        {
            // The estimate mode comes from the user's stored settings model, not from the estimate
            // being opened.
            var costEstimateMode = _userPreferenceStore
                .GetOrCreate<UserSettingsModel>(false)
                .Options
                .CostEstimateOptions
                .CostScheduleEstimateMode;

            // Besides the line data and mode, the line receives this view model's LockScope, its
            // matrix item flag and the schedule item duration.
            var firstLine = _lineItemFactory.Invoke(
                LockScope,
                new ClientInfrastructure.Models.CostEstimate.CostEstimateLineDataModel(
                    new CostEstimateLineDto
                    {
                        LineNumber = 1,
                        Id = Guid.NewGuid()
                    }),
                costEstimateMode,
                true,
                HasMatrixItem,
                ScheduleItemDuration);

            // The line goes straight into the base collection; nothing is sent to the server here.
            _costEstimateLines.Add(firstLine);
        }

        /// <summary>
        /// Returns no results.
        /// </summary>
        public virtual IEnumerable<IResult> OnCopyingToClipboard(CopyingToClipboardEventArgs e)
        {
            // Handled becomes true when the copy action is absent or cannot execute, and false
            // only when it exists and can execute. A missing action therefore counts the same as a
            // disabled one.
            e.Handled = !(GetAction<CopyDirectCostCostEstimateAction>()?.CanExecute ?? false);

            return null;
        }

        /// <summary>
        /// The estimate is always written before any state change, so a failed state update never
        /// blocks the estimate save.
        /// </summary>
        protected override void SaveEstimate(UpdateCostEstimateDto costEstimate, ChangeScheduleItemState changeItemState = null)
        {
            CostEstimateCommandService.UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
            {
                ScheduleItemId = ScheduleItemId,
                UpdateCostEstimateDto = costEstimate
            });

            // Without a requested state change the save ends after the estimate update.
            if (changeItemState is null)
            {
                return;
            }
            var updateDirectCostScheduleItemItemStatesRequestDto = new UpdateDirectCostScheduleItemItemStatesRequestDto
            {
                Id = ScheduleItemId,
                ItemState = changeItemState.ItemState
            };

            // Even a single item is wrapped in a list, because the request type carries a batch of
            // item updates.
            var response = _directCostScheduleCommandService.UpdateItemStates(new UpdateDirectCostScheduleItemStatesRequest
            {
                UpdateItemStatesRequests = new List<UpdateDirectCostScheduleItemItemStatesRequestDto> { updateDirectCostScheduleItemItemStatesRequestDto }
            });

            // An empty failure collection means the state change succeeded, and nothing is
            // reported.
            if (!response.FailedUpdatedItems.Any())
            {
                return;
            }

            foreach (var failedItem in response.FailedUpdatedItems)
            {
                // Each failed entry gives its own alert. For a key K with messages "a" and "b" the
                // text reads "... with Id K. a b". When the messages are null, an empty array is
                // used, so the text ends after "K. ".
                Alert.OfError(
                    "Item State Change Error",
                    $"Failed to update Schedule Item State with Id {failedItem.Key}. {string.Join(" ", failedItem.Value ?? new string[0])}");
            }
        }

        protected override CostEstimateSource GetEstimateSource => CostEstimateSource.DirectCostSchedule;

        /// <summary>
        /// Asks through a request tied to direct schedules for the item before ScheduleItemId.
        /// </summary>
        protected override ICostScheduleItemDataModel GetPreviousCostScheduleItem()
        {
            return RequestScheduleItemModel<GetPreviousDirectCostScheduleItemModelClientRequest>(new GetPreviousDirectCostScheduleItemModelClientRequest(ScheduleItemId));
        }

        /// <summary>
        /// Same as GetPreviousCostScheduleItem, but asks for the item after ScheduleItemId.
        /// </summary>
        protected override ICostScheduleItemDataModel GetNextCostScheduleItem()
        {
            return RequestScheduleItemModel<GetNextDirectCostScheduleItemModelClientRequest>(new GetNextDirectCostScheduleItemModelClientRequest(ScheduleItemId));
        }

        protected override void RefreshFunctionMetadata()
        {
            // The context is rebuilt from the current parent quantities, duration, defines and
            // Mode. Calling this again after any of them change refreshes the available function
            // metadata.
            FunctionMetadataProvider.LoadMetadata(
                new CostScheduleCostEstimateFunctionMetadataContext(
                    ParentQuantity,
                    ParentEstimatedQuantity,
                    true,
                    QuestionDefines,
                    ManagedDefines,
                    ParentDuration,
                    Mode)
            );
        }

        public override ICostEstimateDataModel GetCostEstimate(bool bypassCache = false)
        {
            // bypassCache is passed through unchanged, so false lets the provider answer from its
            // cache.
            return CostEstimateProvider.GetDirectCostEstimateDataModel(ScheduleItemId, bypassCache);
        }

        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            // A fresh layout only sets the view id and the common highlight constant; everything
            // else keeps the model's defaults.
            return new DirectCostScheduleItemCostEstimateViewLayoutModel
            {
                ViewId = viewId,
                Highlight = CommonConstants.Highlight
            };
        }

        public void Handle(NavigateToManagedDefineClientMessage message)
        {
            // Does nothing when the managed defines action is not registered. This is a message
            // rather than a request, so there is no IsHandled to set.
            GetAction<ViewDirectScheduleManagedDefinesAction>()?.Execute();
        }

        /// <summary>
        /// Always answers, with the schedule item id rather than Id.
        /// </summary>
        public void Handle(GetCostEstimateScheduleItemIdClientRequest message)
        {
            message.CostScheduleLineId = ScheduleItemId;
            message.IsHandled = true;
        }

        /// <summary>
        /// The matrix item the item's estimate is assigned from; null when it has none.
        /// </summary>
        private MatrixItemIdentifier AssignedMatrixItem => (CostScheduleItem as DirectCostScheduleItemDataModel)?.MatrixItemIdentifier;

        /// <summary>
        /// False both when the item has no matrix identifier and when the item model is not a
        /// direct cost schedule item model.
        /// </summary>
        public void Handle(HasMatrixItemClientRequest message)
        {
            message.HasMatrixItem = AssignedMatrixItem != null;
            message.IsHandled = true;
        }

        /// <summary>
        /// Answered only when the assigned matrix item is found among the project's matrices.
        /// </summary>
        public void Handle(GetMatrixInfoClientRequest message)
        {
            var identifier = AssignedMatrixItem;
            // The null test runs first, so TryGetMatrixItem is only called with an identifier. If
            // the matrix item is not found, the request stays unhandled for other handlers or the
            // sender to deal with.
            if (identifier == null || !MatrixProvider.TryGetMatrixItem(identifier, out var matrixItem))
            {
                return;
            }

            message.MatrixId = matrixItem.MatrixId;
            message.MatrixItemId = matrixItem.Id;
            message.IsHandled = true;
        }
    }
}
