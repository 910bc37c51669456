/*
 * Supplies the cancel-editing ribbon entry for the independent subcontractor comparison view. It
 * sits at index 1 of the SubcontractorComparisonIndependentEdit group, between edit (0) and save
 * (2), under one owner view id shared by this folder. All behaviour is inherited from
 * ManagedDefinesCancelActionBase.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// Represents action to cancel editing of the article using ribbon bar.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentEdit, 1)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class CancelAction : ManagedDefinesCancelActionBase
    {
        /// <summary>
        /// Forwards the event broker, security provider, edition provider and cost estimate helper
        /// unchanged to the base. A change to the base signature must be repeated here.
        /// </summary>
        public CancelAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            ICostEstimateClientHelperService costEstimateClientHelperService) :
            base(clientEventBroker, securityProvider, productEditionProvider, costEstimateClientHelperService)
        {

        }
    }
}
