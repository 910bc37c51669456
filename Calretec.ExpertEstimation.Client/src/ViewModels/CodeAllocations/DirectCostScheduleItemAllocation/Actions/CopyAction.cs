/*
 * Defines the copy command for direct cost schedule item allocations by binding the generic copy
 * action base to the schedule item view model and its allocations clipboard model, with no
 * behaviour of its own beyond those type arguments and attributes.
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

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Actions
{
    /// <summary>
    /// These attributes attach the action to the ribbon owner view with this identifier, tie it to
    /// the copy-allocations privilege, and place it in the additional cost allocations ribbon
    /// group.
    /// </summary>
    [RibbonOwnerViewId("5C0D1672-3459-4FD1-8999-8AF665E8998A")]
    [Privilege(typeof(CopyDirectCostItemAllocationsPrivilege))]
    [RibbonGroup(RibbonGroup.CostAllocationsAdditional)]
    public class CopyAction : CopyActionBase<DirectCostScheduleItemForAllocationViewModel, DirectCostItemAllocationsClipboardModel>
    {
        /// <summary>
        /// Every dependency is passed to the base constructor unchanged, so the clipboard context
        /// must use the same view model and clipboard model types as the class.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<DirectCostScheduleItemForAllocationViewModel, DirectCostItemAllocationsClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
