/*
 * Collects the highlight of each overhead cost schedule item whose highlight changed into one
 * message queued for clients. The first fact queues the message around this handler's empty
 * dictionary. Each fact then stores its item's highlight under the item id, and the last one wins
 * for a repeated id.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesHighlight
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemHighlightChanged>
    {
        private bool _messageQueued;

        private readonly Dictionary<Guid, Dtos.Formatting.SerializableColor> _highlightsById = new Dictionary<Guid, Dtos.Formatting.SerializableColor>();

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemHighlightChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemHighlightsChangedMessage(fact.ProjectId)
                {
                    HighlightsById = _highlightsById
                });

                _messageQueued = true;
            }

            // The item's highlight is cast to the serializable color type that the message
            // dictionary holds.
            _highlightsById[fact.Item.Id] = (Dtos.Formatting.SerializableColor)fact.Item.Highlight;
        }
    }
}
