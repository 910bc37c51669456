/*
 * Supplies the ribbon's Cancel button for the notes view whose ViewId matches the owner GUID
 * below. All command behaviour comes from CancelEditActionBase; this class only adds ribbon
 * metadata and passes its three dependencies to the base constructor.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Note;
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.Note.Actions;

/// <summary>
/// Group order 2 places this button between Edit (order 1) and Save (order 3) in the Notes group.
/// </summary>
[RibbonKeyTip("Q")]
[RibbonOwnerViewId("4EB026F7-54C3-48F2-B961-3354F4C123A9")]
[RibbonCaption("Cancel")]
[RibbonToolTip("Cancel editing and return the notes to the previous value.")]
[RibbonGroup(RibbonGroup.Notes, 2)]
[RibbonGlyph("Cancel")]
public class CancelAction : CancelEditActionBase
{
    public CancelAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, productEditionProvider)
    { }
}
