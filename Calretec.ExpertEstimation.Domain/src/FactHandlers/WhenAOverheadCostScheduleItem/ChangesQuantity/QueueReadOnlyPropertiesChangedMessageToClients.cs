/*
 * Collects, for each overhead schedule item whose quantity changed, five read-only flags:
 * quantity, estimated quantity, duration, estimate fields and formula. They go into a single
 * client message per handler instance. The message is queued on the first fact, holding the five
 * dictionaries below. Each later fact only writes into those dictionaries.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemQuantityChanged>
    {
        public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemQuantityChanged fact)
        {
            // The five dictionaries are attached by reference when the message is created, so no
            // new message is needed for later items.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemReadOnlyPropertiesChangedMessage(fact.ProjectId)
                    {
                        QuantityReadOnlysById = _quantityReadOnlysById,
                        EstimatedQuantityReadOnlysById = _estimatedQuantityReadOnlysById,
                        DurationReadOnlysById = _durationReadOnlysById,
                        EstimatedFieldsReadOnlysById = _estimatedFieldsReadOnlysById,
                        FormulaReadOnlysById = _formulaReadOnlysById
                    }
                );
                _messageQueued = true;
            }

            // All five flags are written under the same item id, so each dictionary ends up with
            // the same keys. A repeated item keeps only its latest flags.
            _quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
            _estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
            _durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
            _estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
            _formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
        }

        private bool _messageQueued;
        /// <summary>
        /// These read-only fields are created once per instance, and the queued message holds them,
        /// so they must not be reassigned.
        /// </summary>
        private readonly Dictionary<Guid, bool> _quantityReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _durationReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _formulaReadOnlysById = new Dictionary<Guid, bool>();
    }
}
