/*
 * When an item's formula changes, this sends clients the item's resulting read-only states. The
 * first fact queues one DirectCostScheduleItemReadOnlyPropertiesChangedMessage with the project id
 * and five dictionaries owned by this handler, and each fact then writes the item's five flags
 * into them. Its flag and dictionaries are separate from the ChangesExcludeFromProject handler of
 * the same name, so each queues its own message.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesFormula
{
    public class QueueReadOnlyPropertiesChangedMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemFormulaChanged>
    {
        private bool _messageQueued;
        /// <summary>
        /// All five dictionaries are keyed by item id and written together on each call, so they
        /// always hold the same set of ids.
        /// </summary>
        private readonly Dictionary<Guid, bool> _quantityReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _durationReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _formulaReadOnlysById = new Dictionary<Guid, bool>();

        public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemFormulaChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemReadOnlyPropertiesChangedMessage(fact.ProjectId)
                    {
                        QuantityReadOnlysById = _quantityReadOnlysById,
                        EstimatedQuantityReadOnlysById = _estimatedQuantityReadOnlysById,
                        DurationReadOnlysById = _durationReadOnlysById,
                        EstimatedFieldsReadOnlysById = _estimatedFieldsReadOnlysById,
                        FormulaReadOnlysById = _formulaReadOnlysById,
                    });
                _messageQueued = true;
            }

            // The flags are read from the item after the formula change. A later fact for the same
            // item replaces all five of its values.
            _quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
            _estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
            _durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
            _estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
            _formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
        }
    }
}
