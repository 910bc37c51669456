/*
 * Scoped request with a Successful flag that stays false unless something sets it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Note;

public class SaveNoteClientRequest : ScopedClientRequestBase
{
    public SaveNoteClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public bool Successful { get; set; }
}
