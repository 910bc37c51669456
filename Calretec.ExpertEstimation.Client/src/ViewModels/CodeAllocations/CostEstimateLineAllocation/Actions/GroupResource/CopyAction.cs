/*
 * Copy action for cost estimate line allocations in the group resource context, made by closing
 * CopyActionBase over the same view model and clipboard model types as the direct and matrix
 * template copy actions. It has no members of its own, so its behaviour comes from the base class
 * and the attribute values here.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.ResourceAllocations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation.Actions.GroupResource
{
    /// <summary>
    /// It is tied to the group resource privilege and placed in RibbonGroup.Resource with the value
    /// 0. Only these attributes and the namespace differ from the other two copy actions.
    /// </summary>
    [Privilege(typeof(CopyGroupResourceCostEstimateAllocationsPrivilege))]
    [RibbonOwnerViewId("00F35432-6623-4768-873C-546A500010D2")]
    [RibbonGroup(RibbonGroup.Resource, 0)]
    public class CopyAction : CopyActionBase<CostEstimateLineForAllocationViewModel, CostEstimateLineAllocationsClipboardModel>
    {
        /// <summary>
        /// This constructor only forwards the injected broker, clipboard context, security provider
        /// and edition provider to CopyActionBase.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<CostEstimateLineForAllocationViewModel, CostEstimateLineAllocationsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
