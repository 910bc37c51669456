/*
 * Passes the scope Guid to the base constructor and keeps the note bytes by reference, with a
 * private setter.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Note
{
    public class NoteLoadedViewClientMessage : ScopedClientMessageBase
    {
        public NoteLoadedViewClientMessage(Guid scopeId, byte[] note) : base(scopeId)
        {
            this.Note = note;
        }

        public byte[] Note { get; private set; }
    }
}
