/*
 * Scoped request with a byte array Note slot that stays null until assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Note;

public class GetNoteForSaveClientRequest : ScopedClientRequestBase
{
    public GetNoteForSaveClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public byte[] Note { get; set; }
}
