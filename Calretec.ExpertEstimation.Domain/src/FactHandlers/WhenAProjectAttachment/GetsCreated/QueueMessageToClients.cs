/*
 * Tells clients about newly added project attachments by converting each attachment in the fact to
 * a DTO for the fact's project and queueing one added message per fact with that list.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ProjectAttachments;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectAttachment.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectAttachmentAdded>
    {
        private readonly IProjectAttachmentDtoDomainService _dtoService;

        /// <summary>
        /// Queue a message to tell the clients about the new resource attachments that
        /// were added.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectAttachmentDtoDomainService dtoService) : base(unitOfWork)
        {
            _dtoService = dtoService;
        }

        public void Handle(ProjectAttachmentAdded fact)
        {
            // The Added list is built eagerly with ToList inside the initializer, so every
            // conversion runs before the message is queued.
            UnitOfWork.QueueMessage(new ProjectAttachmentAddedMessage(fact.ProjectId)
            {
                Added = fact.NewProjectAttachments
                .Select(t => _dtoService.ToDto(fact.ProjectId, t)).ToList()
            });
        }
    }
}
