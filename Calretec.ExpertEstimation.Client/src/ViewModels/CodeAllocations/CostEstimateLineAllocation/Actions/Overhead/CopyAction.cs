/*
 * Declares a ribbon copy command for overhead allocations on cost estimate lines. It has no logic
 * of its own: all behaviour comes from CopyActionBase, closed over the line view model and the
 * allocations clipboard model.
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
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.OverheadScheduleAllocations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation.Actions.Overhead
{
    /// <summary>
    /// The attributes put the command in the Overhead ribbon group with position 0, bind it to the
    /// view with the given identifier, and require the overhead copy privilege.
    /// </summary>
    [RibbonGroup(RibbonGroup.Overhead, 0)]
    [RibbonOwnerViewId("168E1C05-6379-428C-9A36-F97721F33444")]
    [Privilege(typeof(CopyOverheadCostCostEstimateAllocationsPrivilege))]
    public class CopyAction : CopyActionBase<CostEstimateLineForAllocationViewModel, CostEstimateLineAllocationsClipboardModel>
    {
        /// <summary>
        /// Each dependency goes unchanged to the base constructor. The clipboard context must use
        /// the same two type arguments as the base class.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<CostEstimateLineForAllocationViewModel, CostEstimateLineAllocationsClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
