/*
 * Scoped request with a CanSave flag, false by default, and a FailedReason string, null until
 * assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Note;

public class CanSaveNoteClientRequest : ScopedClientRequestBase
{
    public CanSaveNoteClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public bool CanSave { get; set; }
    
    public string FailedReason { get; set; }
}
