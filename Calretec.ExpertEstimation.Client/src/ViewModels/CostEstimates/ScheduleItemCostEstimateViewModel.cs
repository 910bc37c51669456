/*
 * Ties a cost estimate screen to one cost schedule item, held in a single field. The screen takes
 * the item's id, lock record id, title, state, estimated quantity, duration and exclusion flag
 * from that field. SetCostScheduleItem fills it in the constructor and again each time the screen
 * moves to a neighbouring item, and it announces the item's state to the lock scope each time.
 * Subclasses supply how the estimate is saved and how the previous and next items are found. The
 * class answers broker requests about the item, its neighbours, its parent id and shared views,
 * and it runs the save-with-state and move flows.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.HelperServices.AddResource;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostEstimate;
using Calretec.ExpertEstimation.Client.ViewActivators.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixLookup;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// Base of the estimate screens of a cost schedule item (direct or overhead). The item gives
    /// the estimate its parent quantity and duration, its lock record and its state; the screen
    /// can move to the item before or after it in the schedule and save the item's state with the
    /// estimate.
    /// </summary>
    public abstract class ScheduleItemCostEstimateViewModel : CostEstimateViewModel,
        IHaveCostScheduleItemState,
        IHaveALockRecordId,
        ICanBeLocked,
        IHandle<ScheduleCostEstimateDetailsClientRequest>,
        IHandle<SaveEstimateAndParentStateRequest>,
        IHandle<HasNextCostEstimateClientRequest>,
        IHandle<HasPreviousCostEstimateClientRequest>,
        IHandle<MoveToAdjacentCostEstimateClientRequest>,
        IHandle<GetParentIdClientRequest>,
        IHandle<AnySharedViewsWithLockScopeAndLockRecordIdClientRequest>
    {
        /// <summary>
        /// Only SetCostScheduleItem writes this field, and it throws on null, so the field is never
        /// null once the constructor has finished.
        /// </summary>
        private ICostScheduleItemDataModel _costScheduleItem;

        protected ScheduleItemCostEstimateViewModel(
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
            IInteractiveAddResourceHelper interactiveAddResourceHelper,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            ICostScheduleItemDataModel costScheduleItem,
            CostScheduleType scheduleType,
            IProductEditionProvider productEditionProvider,
            IUserPreferenceStore userPreferenceStore,
            ISubcontractorComparisonProvider subcontractorComparisonProvider,
            IContextualViewActivator<ScheduleEstimateQuestionDefineActivationContext> questionDefineViewActivator,
            ISecurityProvider securityProvider,
            CostEstimateDragDropManager dragDropManager,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            IActivationContextExecuter activationContextExecuter,
            ICostEstimateProvider costEstimateProvider,
            ICostEstimateCommandService costEstimateCommandService,
            ResourceLookupViewModel.Factory resourceLookupViewModelFactory,
            FormattingViewModel.Factory formattingViewModelFactory,
            ResourceCategoryLookupViewModel.Factory resourceCategoryLookupViewModelFactory,
            CostEstimateAutosaver.Factory autosaveFactory,
            UserOptionsViewModel.Factory userOptionsViewModelFactory,
            MatrixItemLookupViewModel.Factory matrixItemLookupViewModelFactory,
            ILifetimeReference lifetimeReference,
            ILifetimeTracker lifetimeTracker,
            UpdateCostEstimateLineOperation.Factory updateCostEstimateLineOperationFactory,
            IActivationContext activationContext)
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
                productEditionProvider,
                userPreferenceStore,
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
            ScheduleType = scheduleType;
            SubcontractorComparisonProvider = subcontractorComparisonProvider;
            QuestionDefineViewActivator = questionDefineViewActivator;
            // Called last in the constructor. It sets the item, the lock record id and the title,
            // and publishes the item's state; a null item throws ArgumentNullException here.
            SetCostScheduleItem(costScheduleItem);
        }

        protected ISubcontractorComparisonProvider SubcontractorComparisonProvider { get; }

        protected IContextualViewActivator<ScheduleEstimateQuestionDefineActivationContext> QuestionDefineViewActivator { get; }

        /// <summary>
        /// True for the estimate of a direct cost schedule item, false for an overhead one.
        /// </summary>
        public abstract bool IsDirectCostSchedule { get; }

        public CostScheduleType ScheduleType { get; }

        public ICostScheduleItemDataModel CostScheduleItem => _costScheduleItem;

        /// <summary>
        /// Read through the current item, so the value changes when the screen moves to another
        /// item.
        /// </summary>
        public Guid ScheduleItemId => _costScheduleItem.Id;

        /// <summary>
        /// The screen is the item's: it is found and locked by the item's id.
        /// </summary>
        public Guid Id => ScheduleItemId;

        /// <summary>
        /// SetCostScheduleItem sets this to the item's id on construction and on each move. A value
        /// given through SetLockRecordId lasts only until the next move.
        /// </summary>
        public Guid LockRecordId { get; private set; }

        public void SetLockRecordId(Guid lockRecordId)
        {
            LockRecordId = lockRecordId;
            NotifyOfPropertyChange(nameof(LockRecordId));
        }

        /// <summary>
        /// Whether this screen holds the item's lock, and who holds it when another user does.
        /// </summary>
        public bool IsLocked { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            IsLocked = isLocked;
            NotifyOfPropertyChange(nameof(IsLocked));
        }

        public string LockedBy { get; private set; }

        public void SetLockedBy(string lockedBy)
        {
            LockedBy = lockedBy;
            NotifyOfPropertyChange(nameof(LockedBy));
        }

        /// <summary>
        /// The setter ignores null and any value equal to the current state. So the change
        /// notification and the ParentStateChangedClientMessage go out only for a real change;
        /// setting the same state twice publishes once.
        /// </summary>
        public CostScheduleItemState? CostScheduleItemState
        {
            get => _costScheduleItem.ItemState;
            set
            {
                if (!value.HasValue || _costScheduleItem.ItemState == value.Value) return;
                // The new state is written into the item model itself, so later reads of ItemState
                // through this screen return it.
                _costScheduleItem.ItemState = value.Value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new ParentStateChangedClientMessage<CostScheduleItemState>(LockScope, value.Value));
            }
        }

        /// <summary>
        /// The item's own estimated quantity takes precedence. For example, 25 on the item gives 25
        /// whatever ParentQuantity is, and null on the item falls back to ParentQuantity.
        /// </summary>
        public override decimal? ParentEstimatedQuantity => _costScheduleItem.EstimatedQuantity ?? ParentQuantity;

        public override bool IsParentExcludedFromProject => _costScheduleItem.ExcludedFromProject;

        /// <summary>
        /// Same precedence as the quantity: the item's duration is used when it has one, otherwise
        /// ParentDuration.
        /// </summary>
        protected override decimal? ScheduleItemDuration => _costScheduleItem.Duration ?? ParentDuration;

        /// <summary>
        /// The state actions learn the item's state once the estimate is shown (its ribbon's
        /// actions exist only after the screen is made).
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            ClientEventBroker.PublishClientMessage(new ParentStateClientMessage<CostScheduleItemState>(LockScope, _costScheduleItem.ItemState));
        }

        /// <summary>
        /// Sends the estimate, then the item's state when a change is given.
        /// </summary>
        protected abstract void SaveEstimate(UpdateCostEstimateDto costEstimate, ChangeScheduleItemState changeItemState = null);

        protected abstract ICostScheduleItemDataModel GetPreviousCostScheduleItem();

        protected abstract ICostScheduleItemDataModel GetNextCostScheduleItem();

        /// <summary>
        /// Only a ChangeScheduleItemState carries a new item state. Any other IChangeItemState, or
        /// null, becomes null and the estimate is saved without a state change.
        /// </summary>
        protected override void Save(UpdateCostEstimateDto costEstimate, IChangeItemState stateChange)
        {
            var changeItemState = stateChange as ChangeScheduleItemState;
            SaveEstimate(costEstimate, changeItemState);
            // The local state is set only after SaveEstimate returns. If SaveEstimate throws, the
            // shown state stays as it was and no state message is published.
            if (changeItemState != null)
            {
                CostScheduleItemState = changeItemState.ItemState;
            }
        }

        /// <summary>
        /// Publishes the request and gives the item it was answered with (null when none).
        /// </summary>
        protected ICostScheduleItemDataModel RequestScheduleItemModel<T>(T request) where T : CostScheduleItemModelClientRequest
        {
            // Handlers answer by filling ScheduleItemModel on the request during the publish. The
            // model is therefore read only after PublishClientRequest returns, and it is null when
            // no handler set it.
            ClientEventBroker.PublishClientRequest(request, false);
            return request.ScheduleItemModel;
        }

        /// <summary>
        /// Answers with the current item's id, state and lock record id; after a move to another
        /// item, these describe the new item.
        /// </summary>
        public void Handle(ScheduleCostEstimateDetailsClientRequest message)
        {
            message.ScheduleItemId = ScheduleItemId;
            message.ScheduleType = ScheduleType;
            message.ItemState = CostScheduleItemState;
            message.LockRecordId = LockRecordId;
            message.IsHandled = true;
        }

        /// <summary>
        /// Saves the estimate with the item's new state, ends editing and closes the screen when
        /// asked to.
        /// </summary>
        public void Handle(SaveEstimateAndParentStateRequest message)
        {
            // Marked handled before saving, so the request counts as answered even when
            // SaveCostEstimate returns false.
            message.IsHandled = true;
            // A false result stops here: editing is not ended and the screen is not closed.
            if (!SaveCostEstimate(message.NewState))
            {
                return;
            }

            // Editing is ended only after a successful save. The close request, when asked for, is
            // published after it.
            ClientEventBroker.PublishClientRequest(new ChangeIsEditingClientRequest(LockScope, ChangeIsEditingReason.Save), false);
            if (message.CloseOnSave)
            {
                ClientEventBroker.PublishClientRequest(new CloseLockScopeClientRequest(LockScope), false);
            }
        }

        /// <summary>
        /// The estimate's parent is the schedule item.
        /// </summary>
        public void Handle(GetParentIdClientRequest message)
        {
            message.Id = ScheduleItemId;
            message.IsHandled = true;
        }

        /// <summary>
        /// Another open estimate screen of the scope showing the same item keeps the item's lock when the sender closes.
        /// </summary>
        public void Handle(AnySharedViewsWithLockScopeAndLockRecordIdClientRequest message)
        {
            // The asking screen never answers itself, and a match on lock record id alone is
            // enough. The flag is only ever set to true here, so one matching screen is enough to
            // keep it true. Unlike the other handlers in this class, IsHandled is not set.
            if (!ReferenceEquals(message.Sender, this) && message.LockRecordId == LockRecordId)
            {
                message.HasThisLockscopeAndLockRecordId = true;
            }
        }

        public void Handle(HasNextCostEstimateClientRequest message)
        {
            // The subclass gives the neighbouring item; null means there is none in that
            // direction.
            message.HasNext = GetNextCostScheduleItem() != null;
            message.IsHandled = true;
        }

        public void Handle(HasPreviousCostEstimateClientRequest message)
        {
            message.HasPrevious = GetPreviousCostScheduleItem() != null;
            message.IsHandled = true;
        }

        /// <summary>
        /// Shows the estimate of the item before or after this one in the same screen: unsaved
        /// changes are asked about as on close (Cancel stays), the item left is unlocked, and the
        /// estimate shown is locked and edited (read only when another user holds it).
        /// </summary>
        public void Handle(MoveToAdjacentCostEstimateClientRequest message)
        {
            // Marked handled even when there is no item to move to; in that case nothing changes.
            message.IsHandled = true;
            var item = message.MoveToNext ? GetNextCostScheduleItem() : GetPreviousCostScheduleItem();
            if (item == null)
            {
                return;
            }

            // BeginExecute returns before the close routine ends. The switch is made only in the
            // completion callback, so a cancelled prompt or an error leaves the current item, its
            // lock record id and its estimate as they were.
            Coroutine.BeginExecute(GetCloseRoutine().GetEnumerator(), null, (_, e) =>
            {
                if (e.WasCancelled || e.Error != null)
                {
                    return;
                }

                // Order matters here. Setting the item first resets LockRecordId to the new item's
                // id, so the lock message below carries that id; the estimate is then loaded and
                // editing started for the same item.
                SetCostScheduleItem(item);
                ClientEventBroker.PublishClientMessage(new LockedRecordIdChangedClientMessage(LockScope, LockRecordId));
                LoadCostEstimate(true);
                // The screen is read only exactly when StartEditing returns false.
                IsReadOnly = !StartEditing();
            });
        }

        private void SetCostScheduleItem(ICostScheduleItemDataModel costScheduleItem)
        {
            // The null check runs before any state is touched, so a null item leaves the previous
            // item in place.
            _costScheduleItem = costScheduleItem ?? throw new ArgumentNullException(nameof(costScheduleItem));
            // The lock record follows the item and overwrites any id set earlier through
            // SetLockRecordId.
            LockRecordId = costScheduleItem.Id;
            // For example, item number 1.2 with description Excavation gives Cost Estimate - 1.2
            // Excavation. A blank or whitespace-only number gives Cost Estimate - Excavation.
            DisplayName = string.IsNullOrWhiteSpace(costScheduleItem.ItemNumber)
                ? $"Cost Estimate - {costScheduleItem.Description}"
                : $"Cost Estimate - {costScheduleItem.ItemNumber} {costScheduleItem.Description}";
            NotifyOfPropertyChange(nameof(CostScheduleItem));
            NotifyOfPropertyChange(nameof(CostScheduleItemState));
            // Published for every item that is set, including the first one in the constructor, so
            // listeners on the lock scope follow the item now shown.
            ClientEventBroker.PublishClientMessage(new ParentStateClientMessage<CostScheduleItemState>(LockScope, costScheduleItem.ItemState));
        }
    }
}
