/*
 * Exposes the clone-resource command in the OverheadLinesBasic ribbon group of the overhead view.
 * Like the other actions here, it is a thin subclass. Its ten dependencies are handed unchanged to
 * CloneResourceActionBase, which holds all the behaviour. They include resource lookup criteria,
 * modal dialogs, a factory for clone view models and a factory for line update operations.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// The owner view id and group decide where the ribbon shows this command. The number after the
    /// group is 6 here, while AddLineAction in the same group uses 2.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.OverheadLinesBasic, 6)]
    public class CloneResourceAction : CloneResourceActionBase
    {
        /// <summary>
        /// The update operation factory type is written with its namespace because the Operations
        /// namespace is not among this file's usings. Every argument goes to the base unchanged and
        /// in the same order as declared.
        /// </summary>
        public CloneResourceAction(IClientEventBroker clientEventBroker,
                                   IResourceProvider resourceProvider,
                                   IModalDialogProvider modalDialogProvider,
                                   ISecurityProvider securityProvider,
                                   ICurrentProjectInformationProvider currentProjectInformationProvider,
                                   CriteriaFactory<ResourceCategoryLookupItemViewModel> criteriaFactory,
                                   CloneResourceViewModel.CloneFactory cloneResourceViewModelFactory,
                                   ViewModels.CostEstimates.Operations.UpdateCostEstimateLineOperation.Factory updateOperationFactory,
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
