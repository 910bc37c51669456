/*
 * Batches every TakeOffAttributeRemoved fact seen by one handler instance into a single
 * TakeOffAttributesRemovedMessage. The first fact queues the message with this handler's own DTO
 * list. Each fact then appends a metadata DTO of its removed attribute to that list. The message's
 * project and take-off ids are those of the first fact. Later facts only add entries and queue
 * nothing more.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.GetsRemoved
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffAttributeRemoved>
    {
        /// <summary>
        /// Flips to true after the first queue call and is never reset. Each handler instance
        /// queues at most one message.
        /// </summary>
        private bool _messageQueued;
        /// <summary>
        /// The list passed to the queued message. It grows with each later removal this instance
        /// handles.
        /// </summary>
        private readonly List<TakeOffAttributeMetadataDto> _removedDtos = new List<TakeOffAttributeMetadataDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffAttributeRemoved fact)
        {
            if (!_messageQueued)
            {
                // Queued before this fact's DTO is appended, so the list passed in is empty on the
                // first call.
                UnitOfWork.QueueMessage(new TakeOffAttributesRemovedMessage(fact.ProjectId, fact.TakeOffId, _removedDtos));

                _messageQueued = true;
            }

            // The DTO is built from RemovedTakeOffAttribute on every call, including the one that
            // queued the message.
            var takeoffAttributeDto = ToDto(fact.RemovedTakeOffAttribute);

            _removedDtos.Add(takeoffAttributeDto);
        }

        private static TakeOffAttributeMetadataDto ToDto(ITakeOffAttribute takeOffAttribute)
        {
            return new TakeOffAttributeMetadataDto(takeOffAttribute);
        }
    }
}
