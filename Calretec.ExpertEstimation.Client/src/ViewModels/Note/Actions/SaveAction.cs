/*
 * Saves project notes from the ribbon or from Ctrl+S using two client requests: it first asks
 * whether the note may be saved, and only then asks for the save itself. NoteViewModel handles
 * both requests and also calls DoSave directly from its close routine.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Note;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Note;
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.Note.Actions;
using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;

[RibbonKeyTip("S")]
[RibbonOwnerViewId("4EB026F7-54C3-48F2-B961-3354F4C123A9")]
[RibbonCaption("Save")]
[RibbonToolTip("Save the Project's Notes.")]
[RibbonGroup(RibbonGroup.Notes, 3)]
[RibbonGlyph("Save")]
[Shortcut(System.Windows.Input.ModifierKeys.Control, System.Windows.Input.Key.S, false)]
[ExecutesInBackground("Saving Project Notes...")]
public class SaveAction : SaveEditActionBase
{
    public SaveAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, productEditionProvider)
    { }

    /// <summary>
    /// Returns true only when the size check passes and the save handler reports success. A failed
    /// check shows an error alert and never sends the save request.
    /// </summary>
    public override bool DoSave()
    {
        var noteRequest = new CanSaveNoteClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(noteRequest, true);
        // CanSave is read straight after publishing, so this relies on the handler having set it
        // before PublishClientRequest returns. For notes over 10240 bytes it is false.
        if (!noteRequest.CanSave)
        {
            Alert.OfError(Resources.ProjectNotes, noteRequest.FailedReason);
            return false;
        }
        var request = new SaveNoteClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(request, true);
        return request.Successful;
    }
}
