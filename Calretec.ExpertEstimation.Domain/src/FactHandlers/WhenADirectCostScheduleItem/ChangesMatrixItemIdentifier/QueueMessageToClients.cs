/*
 * Batches changes to the matrix item identifier of direct cost schedule items into one client
 * message per handler instance. The first fact queues the message and gives it this handler's
 * dictionary. Every fact then stores its item's new identifier there, keyed by item id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesMatrixItemIdentifier
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<DirectCostScheduleItemMatrixItemChanged>, IHandleFacts
    {
        private bool _messageQueued;
        /// <summary>
        /// Holds at most one identifier per item; a later change to the same item replaces the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<Guid, MatrixItemIdentifier> _matrixItemIdentfierByItemId= new Dictionary<Guid, MatrixItemIdentifier>();
        public QueueMessageToClients(IUnitOfWork unitOfWork)
           : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemMatrixItemChanged fact)
        {
            // Queues only on the first fact, so many changed items share a single message.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemMatrixItemsChangedMessage(fact.ProjectId){MatrixItemIdentifierByItemId = _matrixItemIdentfierByItemId});
                _messageQueued = true;
            }

            _matrixItemIdentfierByItemId[fact.Item.Id] = fact.Item.MatrixItemIdentifier;
        }
    }
}
