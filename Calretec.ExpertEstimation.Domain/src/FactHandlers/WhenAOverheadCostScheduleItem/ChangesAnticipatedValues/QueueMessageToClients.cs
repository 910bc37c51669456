/*
 * Collects the new anticipated value and value type of each changed overhead cost schedule item
 * into one dictionary keyed by item id, and queues a single message that carries it. The message
 * is queued on the first fact, before any entry exists. Every later fact handled by the same
 * instance only writes into that dictionary.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesAnticipatedValues
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemAnticipatedValuesChanged>
    {
        /// <summary>
        /// The same instance is assigned to the queued message's AnticipatedValueByItemId.
        /// </summary>
        private readonly Dictionary<Guid, CostScheduleAnticipatedValuesDto> _anticipatedValuesByItemId = new Dictionary<Guid, CostScheduleAnticipatedValuesDto>();
        private bool _messageQueued;

        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemAnticipatedValuesChanged fact)
        {
            // Queued once per handler instance; the dictionary is still empty here and gets its
            // first entry below.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemAnticipatedValueChangedMessage(fact.ProjectId)
                {
                    AnticipatedValueByItemId = _anticipatedValuesByItemId
                });

                _messageQueued = true;
            }

            var anticipatedValues = new CostScheduleAnticipatedValuesDto
            {
                AnticipatedValue = fact.Item.AnticipatedValue,
                AnticipatedValueType = fact.Item.AnticipatedValueType
            };

            // Indexer assignment, so a repeated item id keeps the values from the latest fact.
            _anticipatedValuesByItemId[fact.Item.Id] = anticipatedValues;
        }
    }
}
