/*
 * Batches the ids of all folders deleted within one unit of work into one
 * ProjectFoldersDeletedMessage, which is queued on the first fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectFolder.GetsDeleted
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<ProjectFolderDeleted>
    {
        private bool _messageQueued;
        private readonly List<Guid> _deletedProjectFolderIds = new();

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectFolderDeleted fact)
        {
            if (!_messageQueued)
            {
                // The message is built around _deletedProjectFolderIds before any ids are added,
                // and later facts fill that same list. The first fact always queues the message,
                // even if it deletes no folders.
                UnitOfWork.QueueMessage(new ProjectFoldersDeletedMessage(_deletedProjectFolderIds));
                _messageQueued = true;
            }

            _deletedProjectFolderIds.AddRange(fact.FoldersDeleted.Select(f => f.Id));
        }
    }
}
