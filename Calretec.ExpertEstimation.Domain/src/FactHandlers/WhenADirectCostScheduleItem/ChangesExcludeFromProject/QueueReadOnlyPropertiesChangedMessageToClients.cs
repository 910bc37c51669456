/*
 * When an item's exclude-from-project setting changes, this sends clients the item's resulting
 * read-only states. The first fact queues one
 * DirectCostScheduleItemReadOnlyPropertiesChangedMessage carrying the project id and five
 * dictionaries owned by this handler. Each fact, the first included, then writes the item's five
 * read-only flags into them. The ChangesFormula handler of the same name keeps its own flag and
 * dictionaries, so the two never share a message.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesExcludeFromProject
{
    public class QueueReadOnlyPropertiesChangedMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemExcludeFromProjectChanged>
    {
        private bool _messageQueued;
        /// <summary>
        /// The five dictionaries are all keyed by item id and are filled together on every call, so
        /// an item present in one is present in all five.
        /// </summary>
        private readonly Dictionary<Guid, bool> _quantityReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _durationReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _formulaReadOnlysById = new Dictionary<Guid, bool>();

        public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemExcludeFromProjectChanged fact)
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

            // Each flag is read from the item after the exclude change, not taken from the fact. A
            // second fact for the same item overwrites all five of its entries with the newer
            // readings.
            _quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
            _estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
            _durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
            _estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
            _formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
        }
    }
}
