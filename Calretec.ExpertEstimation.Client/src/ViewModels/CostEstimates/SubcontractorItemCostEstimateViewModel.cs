/*
 * Adapts the shared cost estimate screen to the estimate of a single item of a subcontractor in a
 * comparison. The item is named by three ids fixed at construction: the comparison, the
 * subcontractor and the item. Loading passes all three to the cost estimate provider, and saving
 * sends all three with the estimate through the subcontractor comparison command service. The lock
 * record starts as the item id, so locking is per item rather than per subcontractor. The
 * remaining overrides pick this screen's message source, estimate source, function metadata
 * context and layout, and the handler reports the three ids.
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
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.ComparisonDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.SubcontractorDetails;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// The cost estimate of one item of a subcontractor in a subcontractor comparison, locked by
    /// the item; its managed defines action asks it for the comparison, the subcontractor and the
    /// item.
    /// </summary>
    [ViewId(ViewIdReference.SubcontractorItemCostEstimateViewModelViewId)]
    [UseView(typeof(CostEstimateViewModel))]
    public class SubcontractorItemCostEstimateViewModel : CostEstimateViewModel,
        IHaveALockRecordId,
        IHandle<GetSubcontractorIdsClientRequest>
    {
        /// <summary>
        /// Used only by Save to write the item's estimate; reading goes through the base's cost
        /// estimate provider.
        /// </summary>
        private readonly ISubcontractorComparisonCommandService _subcontractorComparisonCommandService;

        /// <summary>
        /// activationContext defaults to null and is passed to the base unchanged; the comparison
        /// service and the three ids are kept by this class.
        /// </summary>
        public SubcontractorItemCostEstimateViewModel(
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
            ISubcontractorComparisonCommandService subcontractorComparisonCommandService,
            Guid subcontractorComparisonId,
            Guid subcontractorId,
            Guid subcontractorItemId,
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
            _subcontractorComparisonCommandService = subcontractorComparisonCommandService;
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
            SubcontractorItemId = subcontractorItemId;
            // The lock is keyed by the item id, so two items of the same subcontractor have
            // different lock record ids and can be edited apart.
            LockRecordId = subcontractorItemId;
            // A fixed title that names neither the subcontractor nor the item.
            DisplayName = "Subcontractor Item Cost Estimate";
        }

        /// <summary>
        /// This id and the two below are fixed at construction, and every load, save and id request
        /// uses all three.
        /// </summary>
        public Guid SubcontractorComparisonId { get; }

        public Guid SubcontractorId { get; }

        public Guid SubcontractorItemId { get; }

        /// <summary>
        /// Only SetLockRecordId changes it after construction, and it raises the change
        /// notification.
        /// </summary>
        public Guid LockRecordId { get; private set; }

        public void SetLockRecordId(Guid lockRecordId)
        {
            LockRecordId = lockRecordId;
            NotifyOfPropertyChange(nameof(LockRecordId));
        }

        /// <summary>
        /// Differs from the independent estimate screen's source, while the macro section context
        /// below is shared with that screen.
        /// </summary>
        protected override ProjectMessageSource ProjectMessageSource => ProjectMessageSource.SubcontractorComparisonItemCostEstimate;

        protected override UserMacroSectionContext GetMacroSectionContext => UserMacroSectionContext.SubcontractorComparisonCostEstimate;

        /// <summary>
        /// Marks the estimate as belonging to a comparison item rather than to a whole
        /// subcontractor.
        /// </summary>
        protected override CostEstimateSource GetEstimateSource => CostEstimateSource.SubcontractorComparisonItem;

        /// <summary>
        /// bypassCache is not used: the provider gets the three ids whatever the flag's value.
        /// </summary>
        public override ICostEstimateDataModel GetCostEstimate(bool bypassCache = false) =>
            CostEstimateProvider.GetSubcontractorItemCostEstimate(SubcontractorComparisonId, SubcontractorId, SubcontractorItemId);

        /// <summary>
        /// stateChange is not used, so the base's state change never reaches the service; the
        /// request carries only the estimate and the three ids.
        /// </summary>
        protected override void Save(UpdateCostEstimateDto costEstimate, IChangeItemState stateChange)
        {
            _subcontractorComparisonCommandService.UpdateSubcontractorItemCostEstimate(new UpdateSubcontractorItemCostEstimateRequest
            {
                SubcontractorComparisonId = SubcontractorComparisonId,
                SubcontractorId = SubcontractorId,
                SubcontractorItemId = SubcontractorItemId,
                UpdatedCostEstimate = costEstimate
            });
        }

        protected override void RefreshFunctionMetadata()
        {
            // A new context is built on each call from the current parent values, defines and
            // mode, with the third argument fixed at false, as in the independent estimate screen.
            FunctionMetadataProvider.LoadMetadata(new CostScheduleCostEstimateFunctionMetadataContext(ParentQuantity, ParentEstimatedQuantity, false, QuestionDefines, ManagedDefines, ParentDuration, Mode));
        }

        /// <summary>
        /// The caller's view id is stored on a layout model of this screen's own type.
        /// </summary>
        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId) => new SubcontractorItemCostEstimateViewLayoutModel { ViewId = viewId };

        /// <summary>
        /// Unlike the independent estimate's handler, this one reports the item id in place of an
        /// estimate id.
        /// </summary>
        public void Handle(GetSubcontractorIdsClientRequest message)
        {
            message.SubcontractorComparisonId = SubcontractorComparisonId;
            message.SubcontractorId = SubcontractorId;
            message.SubcontractorItemId = SubcontractorItemId;
            // Marked handled only after all three ids are written, so a handled request always
            // carries them.
            message.IsHandled = true;
        }
    }
}
