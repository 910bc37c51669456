/*
 * Reports five read-only flags for overhead cost schedule items whose formula changed, gathered
 * into one queued message. The first fact queues the message carrying all five dictionaries while
 * they are empty. Each fact, the first included, then records its item's current flags in every
 * dictionary under the item id, so the five dictionaries always share the same ids.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesFormula
{
    public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemFormulaChanged>
    {
        /// <summary>
        /// Once true, it stays true for the life of this instance, so later facts only add entries.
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

        public void Handle(OverheadCostScheduleItemFormulaChanged fact)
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

            // A fact for an item already recorded overwrites all five of its entries; for example,
            // items A, B and then A again leave two keys, with A holding its newest flags.
            _quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
            _estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
            _durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
            _estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
            _formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
        }
    }
}
