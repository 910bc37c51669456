/*
 * Reports five read-only flags for overhead cost schedule items whose exclude-from-project flag
 * changed, batched into one queued message. The first fact queues the message with all five
 * dictionaries while they are still empty. Every fact, the first included, then writes its item's
 * current flags into each dictionary under the item id. Because the five dictionaries are written
 * together, they always hold the same set of ids.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesExcludeFromProject
{
    public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemExcludeFromProjectChanged>
    {
        /// <summary>
        /// Set once the message is queued and never reset, so this instance queues at most one
        /// message.
        /// </summary>
        private bool _messageQueued;

        private readonly Dictionary<Guid, bool> _quantityReadOnlysById = new Dictionary<Guid, bool>();

        private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();

        private readonly Dictionary<Guid, bool> _durationReadOnlysById = new Dictionary<Guid, bool>();

        private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById = new Dictionary<Guid, bool>();

        private readonly Dictionary<Guid, bool> _formulaReadOnlysById = new Dictionary<Guid, bool>();

        public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemExcludeFromProjectChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemReadOnlyPropertiesChangedMessage(fact.ProjectId)
                {
                    QuantityReadOnlysById = _quantityReadOnlysById,
                    EstimatedQuantityReadOnlysById = _estimatedQuantityReadOnlysById,
                    DurationReadOnlysById = _durationReadOnlysById,
                    EstimatedFieldsReadOnlysById = _estimatedFieldsReadOnlysById,
                    FormulaReadOnlysById = _formulaReadOnlysById
                });

                _messageQueued = true;
            }

            // Assigning by indexer means a second fact for the same item replaces its earlier
            // flags; for example, facts for items A, B and then A again leave two entries per
            // dictionary, with A's latest values.
            _quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
            _estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
            _durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
            _estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
            _formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
        }
    }
}
