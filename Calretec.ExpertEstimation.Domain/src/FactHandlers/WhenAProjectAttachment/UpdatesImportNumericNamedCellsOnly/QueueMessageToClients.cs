/*
 * Gathers ImportNumericNamedCellsOnly updates for a project's attachments into one dictionary
 * keyed by attachment id, and queues a single message for them per handler instance.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectAttachment.UpdatesImportNumericNamedCellsOnly
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectAttachmentImportNumericNamedCellsOnlyUpdated>
    {
        private bool _messageQueued;
        /// <summary>
        /// Because it is keyed by attachment id, a later fact for the same attachment overwrites
        /// the earlier flag.
        /// </summary>
        private readonly IDictionary<Guid, bool> _importNumericNamedCellsOnlyByAttachmentId = new Dictionary<Guid, bool>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectAttachmentImportNumericNamedCellsOnlyUpdated fact)
        {
            // Only the first fact queues a message, and it assigns this handler's dictionary to
            // the message before that fact's entry is written; each later fact only updates the
            // dictionary.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new ProjectAttachmentsImportNumericNamedCellsOnlyChangedMessage(fact.ProjectId)
                {
                    ImportNumericNamedCellsOnlyByAttachmentId = (Dictionary<Guid, bool>)_importNumericNamedCellsOnlyByAttachmentId
                });
                _messageQueued = true;
            }

            _importNumericNamedCellsOnlyByAttachmentId[fact.Attachment.Id] = fact.Attachment.ImportNumericNamedCellsOnly;
        }
    }
}
