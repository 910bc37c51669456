/*
 * Shows and saves the cost estimate of one group resource, picked by the resource id passed at
 * construction. The constructor looks the resource up through the resource provider. The
 * resource's name goes into the display name and the save request, and its state is sent to the
 * lock scope when the view activates. Loading calls the provider's group resource estimate method,
 * which also sets the question defines that the function metadata refresh reads later. Saving
 * sends the estimate first and then, only for a group resource state change, updates the
 * resource's state. A save-and-state request from the broker saves, ends editing and can close the
 * lock scope.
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
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostEstimate;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixLookup;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Functions.FunctionMetadata.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// The cost estimate of a group resource: the resource gives the estimate its lock record and
    /// its state; the state actions save the estimate with the resource's new state.
    /// </summary>
    [ViewId(ViewIdReference.GroupResourceCostEstimateViewModelViewId)]
    [UseView(typeof(CostEstimateViewModel))]
    public class GroupResourceCostEstimateViewModel : CostEstimateViewModel,
        IHaveALockRecordId,
        IHandle<SaveEstimateAndParentStateRequest>
    {
        /// <summary>
        /// Used only in Save, for the resource state update that follows the estimate update.
        /// </summary>
        private readonly IResourceCommandService _resourceCommandService;
        /// <summary>
        /// Can be null, because the constructor ignores the lookup's result; each use below guards
        /// against null.
        /// </summary>
        private readonly ResourceModel _resource;

        /// <summary>
        /// Every argument except resourceCommandService and resourceId goes straight to the base;
        /// activationContext defaults to null.
        /// </summary>
        public GroupResourceCostEstimateViewModel(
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
            IProductEditionProvider productEditionProvider,
            IUserPreferenceStore userPreferenceStore,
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
            IResourceCommandService resourceCommandService,
            Guid resourceId,
            IActivationContext activationContext = null)
            : base(lineItemFactory, clipboardContext, costEstimateCalculator, formulaFactory, tagsProvider, formulaTransformer,
                propertiesPanelFactory, functionMetadataProviderFactory, questionDefinesDataModelFactory, managedDefinesDataModelFactory,
                viewModelLockBehaviour, resourceProvider, clientEventBroker, matrixProvider, userSettingsProvider,
                currentProjectInformationProvider, interactiveAddResourceHelper, updateStrategies, productEditionProvider,
                userPreferenceStore, securityProvider, dragDropManager, costEstimateClientHelperService, activationContextExecuter,
                costEstimateProvider, costEstimateCommandService, resourceLookupViewModelFactory, formattingViewModelFactory,
                resourceCategoryLookupViewModelFactory, autosaveFactory, userOptionsViewModelFactory, matrixItemLookupViewModelFactory,
                lifetimeReference, lifetimeTracker, updateCostEstimateLineOperationFactory, activationContext)
        {
            _resourceCommandService = resourceCommandService;
            // The boolean result is discarded, so a missing resource shows up only as _resource
            // being null in the later code.
            resourceProvider.TryGetResourceModel(resourceId, out _resource);
            ResourceId = resourceId;
            // The lock record starts out as the resource itself and stays that way until
            // SetLockRecordId replaces it.
            LockRecordId = resourceId;
            // Falls back to the plain title when there is no resource; a resource named "Walls"
            // gives "Cost Estimate - Walls".
            DisplayName = _resource == null ? "Cost Estimate" : $"Cost Estimate - {_resource.Name}";
        }

        /// <summary>
        /// Set once here, and stays the key for loading the estimate and for the state update even
        /// after LockRecordId changes.
        /// </summary>
        public Guid ResourceId { get; }

        /// <summary>
        /// Can move away from ResourceId once SetLockRecordId has run.
        /// </summary>
        public Guid LockRecordId { get; private set; }

        /// <summary>
        /// Raises change notification after the assignment so bindings on LockRecordId read the new
        /// value.
        /// </summary>
        public void SetLockRecordId(Guid lockRecordId)
        {
            LockRecordId = lockRecordId;
            NotifyOfPropertyChange(nameof(LockRecordId));
        }

        /// <summary>
        /// These three overrides tell the base which message source, macro section and estimate
        /// source belong to a group resource estimate.
        /// </summary>
        protected override ProjectMessageSource ProjectMessageSource => ProjectMessageSource.Resources;

        protected override UserMacroSectionContext GetMacroSectionContext => UserMacroSectionContext.GroupResourceCostEstimate;

        protected override CostEstimateSource GetEstimateSource => CostEstimateSource.GroupResource;

        public override ICostEstimateDataModel GetCostEstimate(bool bypassCache = false)
        {
            // bypassCache goes through to the provider unchanged.
            var costEstimate = CostEstimateProvider.GetGroupResourceCostEstimateDataModel(ResourceId, bypassCache);
            // QuestionDefines is overwritten on every load: it becomes null when the model is null
            // or is not an IGroupResourceCostEstimateDataModel.
            QuestionDefines = (costEstimate as IGroupResourceCostEstimateDataModel)?.QuestionDefines;
            return costEstimate;
        }

        /// <summary>
        /// The server finds the group resource by its name; a state change goes to the resource after
        /// the estimate.
        /// </summary>
        protected override void Save(UpdateCostEstimateDto costEstimate, IChangeItemState stateChange)
        {
            // GroupName is null when the resource was not found at construction.
            CostEstimateCommandService.UpdateGroupResourceCostEstimate(new UpdateGroupResourceCostEstimateRequest
            {
                GroupName = _resource?.Name,
                UpdateCostEstimateDto = costEstimate
            });

            // For any other kind of state change, or for null, only the estimate is saved.
            if (stateChange is ChangeGroupResourcetemState resourceState)
            {
                // ResourceFields.State marks the state as the only field in this resource update,
                // which runs under the same lock scope as the estimate.
                _resourceCommandService.Update(new UpdateRequest
                {
                    LockScope = LockScope,
                    Requests = { new UpdateResourceRequest { Id = ResourceId, Fields = ResourceFields.State, State = resourceState.ResourceState } }
                });
            }
        }

        protected override void RefreshFunctionMetadata()
        {
            // QuestionDefines here is whatever the last GetCostEstimate set, so the metadata
            // follows the last loaded estimate together with the current Mode and the parent
            // values.
            FunctionMetadataProvider.LoadMetadata(new CostScheduleCostEstimateFunctionMetadataContext(ParentQuantity, ParentEstimatedQuantity, false, QuestionDefines, ManagedDefines, ParentDuration, Mode));
        }

        /// <summary>
        /// Each view id gets its own group resource layout model; no other settings are filled in.
        /// </summary>
        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId) => new GroupResourceCostEstimateViewLayoutModel { ViewId = viewId };

        /// <summary>
        /// The state actions learn the resource's state once the estimate is shown.
        /// </summary>
        protected override void OnActivate()
        {
            // The base activation runs before the state message is published.
            base.OnActivate();
            // Without a resource no state message is published, so the state actions get no state
            // from this view.
            if (_resource != null)
            {
                ClientEventBroker.PublishClientMessage(new ParentStateClientMessage<ResourceState>(LockScope, _resource.State));
            }
        }

        /// <summary>
        /// Saves the estimate with the resource's new state, ends editing and closes the screen when
        /// asked to.
        /// </summary>
        public void Handle(SaveEstimateAndParentStateRequest message)
        {
            // Marked handled before saving, so the request counts as handled even when the save
            // fails.
            message.IsHandled = true;
            // After a failed save the method stops here: editing stays on and the screen stays
            // open.
            if (!SaveCostEstimate(message.NewState))
            {
                return;
            }

            // Editing ends, with the save as the reason, before any close is requested.
            ClientEventBroker.PublishClientRequest(new ChangeIsEditingClientRequest(LockScope, ChangeIsEditingReason.Save), false);
            if (message.CloseOnSave)
            {
                // Closes the whole lock scope, and only after the save succeeded and editing
                // ended.
                ClientEventBroker.PublishClientRequest(new CloseLockScopeClientRequest(LockScope), false);
            }
        }
    }
}
