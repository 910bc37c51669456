/*
 * Passes the scope Guid to the base constructor and exposes the second constructor argument as
 * SelectedNoteId, which only the class itself can set.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Note
{
    public class ProjectItemNoteSelectedClientMessage : ScopedClientMessageBase
    {
        public ProjectItemNoteSelectedClientMessage(Guid scopeId, Guid selectedNteId) : base(scopeId)
        {
            SelectedNoteId = selectedNteId;
        }

        public Guid SelectedNoteId { get; private set; }
    }
}
