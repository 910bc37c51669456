/*
 * Gathers the italics flag of every overhead cost schedule item whose italics changed into one
 * message queued for clients. The first fact queues the message with this handler's empty
 * dictionary. Every fact, the first included, then writes its item's flag under the item id, so a
 * repeated id keeps only its latest flag.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItalics
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemItalicsChanged>
    {
        private bool _messageQueued;

        private readonly Dictionary<Guid, bool> _italicsById = new Dictionary<Guid, bool>();

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemItalicsChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemItalicsChangedMessage(fact.ProjectId)
                {
                    ItalicsById = _italicsById
                });

                _messageQueued = true;
            }

            _italicsById[fact.Item.Id] = fact.Item.Italics;
        }
    }
}
