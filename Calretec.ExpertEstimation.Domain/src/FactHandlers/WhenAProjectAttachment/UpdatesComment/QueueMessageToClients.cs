/*
 * Gathers attachment comment changes into one map from attachment id to comment and queues a
 * single comments-changed message for them. The first fact queues the message with the map. That
 * fact and every later one then write their attachment's comment into the map, and the last write
 * for each attachment wins.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Dtos;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectAttachment.UpdatesComment
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectAttachmentCommentsUpdated>
    {
        private readonly IDictionary<Guid, string> _commentsByAttachmentId = new Dictionary<Guid, string>();
        private bool _messageQueued;

        /// <summary>
        /// Queue a message to tell the clients about the attachments that
        /// had their comments changed.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectAttachmentCommentsUpdated fact)
        {
            if (!_messageQueued)
            {
                // The cast succeeds because the field is always created as a Dictionary.
                UnitOfWork.QueueMessage(new ProjectAttachmentsCommentsChangedMessage(fact.ProjectId)
                {
                    CommentsByAttachmentId = (Dictionary<Guid, string>)_commentsByAttachmentId
                });
                _messageQueued = true;
            }

            _commentsByAttachmentId[fact.Attachment.Id] = fact.Attachment.Comment;
        }
    }
}
