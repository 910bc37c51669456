/*
 * Gathers item updates into one client message per handler instance. The first fact queues a
 * message and passes it the handler's dictionary. Every fact, the first included, then stores a
 * subcontractor DTO in that dictionary, keyed by subcontractor id. The message's project and
 * comparison ids come from the first fact only.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.GetsUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorItemsUpdated>
    {
        /// <summary>
        /// Once set, this stays true for the life of the instance, so no second message is queued.
        /// </summary>
        private bool _messageQueued;

        private readonly Dictionary<Guid, SubcontractorDto> _itemDtoById = new Dictionary<Guid, SubcontractorDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorItemsUpdated fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new SubcontractorItemUpdatedMessage(fact.ProjectId, fact.SubcontractorComparisonId, _itemDtoById));
                _messageQueued = true;
            }

            // Assigning through the indexer means a later fact for the same subcontractor replaces
            // its earlier DTO. The second argument to CreateDto is null.
            _itemDtoById[fact.Subcontractor.Id] = SubcontractorComparisonDtoDomainService.CreateDto(fact.Subcontractor, null, fact.SubcontractorComparisonName, fact.IsSelectedSubcontractor);
        }
    }
}
