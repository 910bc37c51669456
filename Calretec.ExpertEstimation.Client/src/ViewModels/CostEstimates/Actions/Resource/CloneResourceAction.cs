/*
 * Registers the resource-cloning command for the same owner view as the other resource actions and
 * leaves all the work to CloneResourceActionBase. The class adds no fields or logic of its own.
 * Its ten constructor dependencies go to the base unchanged: the event broker, resource provider,
 * dialog provider, category criteria factory, clone view-model factory, update-operation factory
 * and the others.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Sits in ResourcesBasicActions with value 6, the highest among its siblings there:
    /// InsertLinesAction 0, AddLineAction 2 and EditResourceAction 5.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesBasicActions, 6)]
    public class CloneResourceAction : CloneResourceActionBase
    {
        /// <summary>
        /// Each argument goes to the base in the order received. Every parameter has a distinct
        /// type, so passing them in a different order would fail to compile rather than send a
        /// dependency to the wrong place.
        /// </summary>
        public CloneResourceAction(IClientEventBroker clientEventBroker,
                                   IResourceProvider resourceProvider,
                                   IModalDialogProvider modalDialogProvider,
                                   ISecurityProvider securityProvider,
                                   ICurrentProjectInformationProvider currentProjectInformationProvider,
                                   CriteriaFactory<ResourceCategoryLookupItemViewModel> criteriaFactory,
                                   CloneResourceViewModel.CloneFactory cloneResourceViewModelFactory,
                                   UpdateCostEstimateLineOperation.Factory updateOperationFactory,
                                   IProductEditionProvider productEditionProvider,
                                   ICostEstimateClientHelperService costEstimateClientHelperService)
            : base(clientEventBroker,
                   resourceProvider,
                   modalDialogProvider,
                   securityProvider,
                   currentProjectInformationProvider,
                   criteriaFactory,
                   cloneResourceViewModelFactory,
                   updateOperationFactory,
                   productEditionProvider,
                   costEstimateClientHelperService)
        {
        }
    }
}
