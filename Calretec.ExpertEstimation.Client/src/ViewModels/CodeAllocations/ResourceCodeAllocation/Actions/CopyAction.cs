/*
 * Specializes a generic copy action base for resource allocations, pairing the resource allocation
 * view model with its clipboard model. The class adds no members, so copy behavior comes from the
 * base, which gets an event broker, a clipboard context, a security provider and an edition
 * provider through the constructor.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.ResourceAllocations;
using CM = Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.ResourceCodeAllocation.Actions
{
    /// <summary>
    /// The class is tied to the copy-resource-allocations privilege, placed on the ribbon of the
    /// view with the given identifier, and put in the resource allocation ribbon group with 0 as
    /// the second argument.
    /// </summary>
    [PrivilegeAttribute(typeof(CopyResourceAllocationsPrivilege))]
    [RibbonOwnerViewId("7A93E2A3-E70C-43ED-A5A6-AC3AA62AC3E3")]
    [RibbonGroup(RibbonGroup.ResourceAllocation, 0)]
    public class CopyAction : CopyActionBase<ResourceForAllocationViewModel, CM.ResourceAllocationsClipboardModel>
    {
        /// <summary>
        /// Only forwards its four dependencies to the base in the same order; the clipboard
        /// context's type arguments must match the base class's.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<ResourceForAllocationViewModel, CM.ResourceAllocationsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}
