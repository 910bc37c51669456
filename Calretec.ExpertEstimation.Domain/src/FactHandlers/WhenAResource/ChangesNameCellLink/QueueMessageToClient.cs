/*
 * Turns resource named-cell link changes into a client message. The first fact this handler
 * instance sees creates a dictionary and queues one message for the fact's project built with it.
 * Each fact, the first included, then records its resource's cell identifier in that dictionary by
 * resource id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesNameCellLink
{
    public class QueueMessageToClient:EventHandlerBase, IHandle<ResourceLinkedToNamedCellChanged>, IHandleFacts
    {
        private bool _messageQueued = false;
        private Dictionary<Guid, ExcelCellIdentifier> _resourceExcelCellIdentifiers;

        public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourceLinkedToNamedCellChanged fact)
        {
            if (!_messageQueued)
            {
                _resourceExcelCellIdentifiers = new Dictionary<Guid, ExcelCellIdentifier>();
                UnitOfWork.QueueMessage(new ResourceLinkedToNamedCellChangedMessage(fact.ProjectId, _resourceExcelCellIdentifiers));

                _messageQueued = true;
            }

            // This is indexer assignment rather than Add, so a second fact for the same resource
            // replaces its identifier instead of throwing.
            _resourceExcelCellIdentifiers[fact.Resource.Id] = fact.Resource.ExcelCellIdentifier;
        }
    }
}
