/*
 * Batches every TakeOffAttributeAdded fact seen by one handler instance into a single
 * TakeOffAttributesAddedMessage. The first fact queues the message and passes in this handler's
 * own DTO list. Every fact, the first included, then turns its new attribute into a metadata DTO
 * and appends it to that list. The project and take-off ids in the message come from the first
 * fact only. Later facts change only the list.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffAttributeAdded>
    {
        /// <summary>
        /// Set after the first queue call. It lives on the instance, so each handler instance
        /// queues at most one message.
        /// </summary>
        private bool _messageQueued;
        /// <summary>
        /// Handed to the message at queue time and appended to on every Handle call afterwards.
        /// </summary>
        private readonly List<TakeOffAttributeMetadataDto> _addedDtos = new List<TakeOffAttributeMetadataDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffAttributeAdded fact)
        {
            if (!_messageQueued)
            {
                // This runs before this fact's DTO is added, so on the first call the list is
                // still empty when it is passed in.
                UnitOfWork.QueueMessage(new TakeOffAttributesAddedMessage(fact.ProjectId, fact.TakeOffId, _addedDtos));

                _messageQueued = true;
            }

            // Reached on every call, whether or not a message was just queued. Three facts yield
            // one message and three DTOs.
            var takeoffAttributeDto = ToDto(fact.NewTakeOffAttribute);

            _addedDtos.Add(takeoffAttributeDto);
        }

        private static TakeOffAttributeMetadataDto ToDto(ITakeOffAttribute takeOffAttribute)
        {
            return new TakeOffAttributeMetadataDto(takeOffAttribute);
        }
    }
}
