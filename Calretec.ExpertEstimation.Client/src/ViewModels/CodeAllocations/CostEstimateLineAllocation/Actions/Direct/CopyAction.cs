/*
 * Copy action for cost estimate line allocations in the direct schedule, made by closing
 * CopyActionBase over CostEstimateLineForAllocationViewModel and
 * CostEstimateLineAllocationsClipboardModel. It adds no logic. Its attributes set the privilege,
 * ribbon owner view and ribbon group, and its constructor passes every service to the base.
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
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.DirectScheduleAllocations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation.Actions.Direct
{
    /// <summary>
    /// These attributes are all that set this class apart from the group resource and matrix
    /// template copy actions, which share its base and type arguments.
    /// </summary>
    [Privilege(typeof(CopyDirectCostCostEstimateAllocationsPrivilege))]
    [RibbonOwnerViewId("38650D64-B6A4-4286-A439-67FE79AC41A3")]
    [RibbonGroup(RibbonGroup.DirectSchedule, 0)]
    public class CopyAction : CopyActionBase<CostEstimateLineForAllocationViewModel, CostEstimateLineAllocationsClipboardModel>
    {
        /// <summary>
        /// The clipboard context uses the same two type arguments as the base, and all four
        /// services go through unchanged.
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
