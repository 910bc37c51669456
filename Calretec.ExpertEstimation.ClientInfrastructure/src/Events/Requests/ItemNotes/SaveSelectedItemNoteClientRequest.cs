/*
 * Scoped request using a primary constructor. The note id parameter initialises a property with a
 * private setter.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ItemNotes;
public class SaveSelectedItemNoteClientRequest(Guid scopeId, Guid selectedNoteIdToSave) : ScopedClientRequestBase(scopeId)
{
    public Guid SelectedNoteIdToSave { get; private set; } = selectedNoteIdToSave;
}
