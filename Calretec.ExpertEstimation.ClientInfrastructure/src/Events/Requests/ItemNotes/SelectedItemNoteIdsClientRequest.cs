/*
 * Scoped request holding a Guid array of note ids, which is null rather than empty until assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ItemNotes;
public class SelectedItemNoteIdsClientRequest : ScopedClientRequestBase
{
    public SelectedItemNoteIdsClientRequest(Guid scopeId) : base(scopeId)
    {
    }

    public Guid[] SelectItemNoteIds { get; set; }
}
