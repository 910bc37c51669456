/*
 * Supplies the ribbon entry that cancels editing in the quotation comparison view. Its attributes
 * place it in the QuotationComparisonEdit group with index 1, beside EditAction at index 0, and
 * tie it to the same owner view id string. All behaviour comes from
 * ManagedDefinesCancelActionBase; the class adds only placement.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison
{
    /// <summary>
    /// Represents action to cancel editing of the quote.
    /// </summary>
    [RibbonGroup(RibbonGroup.QuotationComparisonEdit, 1)]
    [RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
    public class CancelAction : ManagedDefinesCancelActionBase
    {
        /// <summary>
        /// Forwards all four dependencies unchanged and in order to the base constructor. A change
        /// to that base signature must be mirrored here and in every sibling CancelAction.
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
