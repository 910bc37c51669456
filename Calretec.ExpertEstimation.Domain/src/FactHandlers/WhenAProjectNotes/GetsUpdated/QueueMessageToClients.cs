/*
 * Queues a ProjectNoteUpdatedMessage for each note content update, carrying the project id and the
 * note's current content, so clients receive the full text rather than a difference.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectNote;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectNote;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectNotes.GetsUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectNoteContentUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectNoteContentUpdated fact)
        {
            UnitOfWork.QueueMessage(new ProjectNoteUpdatedMessage(fact.ProjectId, fact.Note.Content));
        }
    }
}
