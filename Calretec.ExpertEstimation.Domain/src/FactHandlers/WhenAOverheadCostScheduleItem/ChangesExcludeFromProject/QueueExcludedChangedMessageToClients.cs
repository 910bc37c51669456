/*
 * Collects the exclude-from-project flag of each overhead cost schedule item whose flag changed,
 * and reports all of them to clients in one queued message per handler instance. The first fact
 * handled queues the message and passes it this handler's dictionary. Each fact, the first
 * included, then writes its item's flag into that same dictionary.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesExcludeFromProject
{
    public class QueueExcludedChangedMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemExcludeFromProjectChanged>
    {
        private bool _messageQueued;

        private readonly Dictionary<Guid, bool> _excludedValuesByItemId = new Dictionary<Guid, bool>();

        public QueueExcludedChangedMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemExcludeFromProjectChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemExcludedFromProjectsChangedMessage(fact.ProjectId)
                {
                    ExcludedValuesByItemId = _excludedValuesByItemId
                });

                _messageQueued = true;
            }

            // Assigning through the indexer lets a repeated item id overwrite its earlier entry,
            // so the latest flag wins.
            _excludedValuesByItemId[fact.Item.Id] = fact.Item.ExcludedFromProject;
        }
    }
}
