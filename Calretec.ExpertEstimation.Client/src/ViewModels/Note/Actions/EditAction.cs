/*
 * Supplies the ribbon's Edit button for the notes view, with editing behaviour inherited from
 * EditActionBase. The class adds ribbon metadata, passes its dependencies through, and gates the
 * button on EditProjectNotesPrivilege, the same privilege that ProjectNoteViewModel itself
 * declares.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Note;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectNotes;
namespace Calretec.ExpertEstimation.Client.ViewModels.Note.Actions;

[RibbonKeyTip("E")]
[RibbonOwnerViewId("4EB026F7-54C3-48F2-B961-3354F4C123A9")]
[RibbonCaption("Edit")]
[RibbonToolTip("Edit the Project Notes.")]
[RibbonGroup(RibbonGroup.Notes, 1)]
[RibbonGlyph("Edit")]
[Privilege(typeof(EditProjectNotesPrivilege))]
public class EditAction : EditActionBase
{
    /// <summary>
    /// Unlike Cancel and Save, this base constructor also takes an IUserSettingsProvider, which is
    /// passed through unchanged.
    /// </summary>
    public EditAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
    { }
}
