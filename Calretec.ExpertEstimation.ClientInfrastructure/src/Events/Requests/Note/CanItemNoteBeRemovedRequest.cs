/*
 * Scoped request fixing the item note id at construction. CanDelete starts false and FailedReason
 * stays null until assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Note;

public class CanItemNoteBeRemovedRequest : ScopedClientRequestBase
{
    public CanItemNoteBeRemovedRequest(Guid scopeId, Guid itemNoteId) : base(scopeId)
    {
        ItemNoteId = itemNoteId;
    }
    
    public Guid ItemNoteId { get; }
    
    public bool CanDelete { get; set; }
    
    public string FailedReason { get; set; }
}
