/*
 * Supplies the copy command for spread allocation items by binding the generic copy base to the
 * spread allocation item view model and its clipboard model. All of its behaviour comes from the
 * base class; this type adds only its ribbon placement, owning view and required privilege through
 * attributes.
 */
#region Using Directives
using System.ComponentModel.Composition;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spread.SpreadAllocations;
#endregion
namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Actions;

/// <summary>
/// Puts the action at position 0 of the clipboard ribbon group, ties it to one owning view by
/// identifier, and requires the spread allocation copy privilege.
/// </summary>
[RibbonGroup(RibbonGroup.Clipboard, 0)]
[RibbonOwnerViewId("01AF7C0E-A822-4674-AB40-A2F33B66E132")]
[Privilege(new[] { typeof(CopyPrivilege) })]
public class CopyAction
    : CopyActionBase<SpreadAllocationItemViewModel, SpreadAllocationsClipboardModel>
{
    // Keeps no state of its own and passes all four dependencies straight to the base constructor
    // in the same order.
    public CopyAction(
        IClientEventBroker  clientEventBroker,
        IClipboardContext<SpreadAllocationItemViewModel, SpreadAllocationsClipboardModel> clipboardContext,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider
    )
        : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
    {
    }
}
