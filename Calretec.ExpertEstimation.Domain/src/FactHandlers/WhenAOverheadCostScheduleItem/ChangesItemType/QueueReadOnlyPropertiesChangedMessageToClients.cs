/*
 * Tracks five read-only flags for each overhead cost schedule item whose item type changes, and
 * queues one read-only-properties message the first time this handler instance receives such a
 * fact. The message is handed the five dictionary instances from the fields, and every fact, the
 * first included, then writes its item's flags into them. The message carries the first fact's
 * project Id only.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemType
{
    public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase,
        IHandle<OverheadCostScheduleItemItemTypeChanged>
    {
        private bool                           _messageQueued;
        /// <summary>
        /// Five parallel dictionaries keyed by item Id; every fact writes one entry into each, so
        /// their key sets stay identical.
        /// </summary>
        private readonly Dictionary<Guid, bool> _quantityReadOnlysById          = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _durationReadOnlysById          = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById   = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, bool> _formulaReadOnlysById           = new Dictionary<Guid, bool>();

        public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(OverheadCostScheduleItemItemTypeChanged fact)
        {
            // Queue the message the first time
            if (!_messageQueued)
            {
                // All five dictionaries are empty when assigned here, because the first fact's
                // flags are written only after this block.
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemReadOnlyPropertiesChangedMessage(fact.ProjectId)
                                        {
                                            QuantityReadOnlysById          = _quantityReadOnlysById,
                                            EstimatedQuantityReadOnlysById = _estimatedQuantityReadOnlysById,
                                            DurationReadOnlysById          = _durationReadOnlysById,
                                            EstimatedFieldsReadOnlysById   = _estimatedFieldsReadOnlysById,
                                            FormulaReadOnlysById           = _formulaReadOnlysById
                                        });
                _messageQueued = true;
            }

            // Indexer writes, so a repeated item Id overwrites all five flags together with the
            // latest fact's values.
            _quantityReadOnlysById[fact.Item.Id]          = fact.Item.IsQuantityReadOnly;
            _estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
            _durationReadOnlysById[fact.Item.Id]          = fact.Item.IsDurationReadOnly;
            _estimatedFieldsReadOnlysById[fact.Item.Id]   = fact.Item.AreEstimateFieldsReadOnly;
            _formulaReadOnlysById[fact.Item.Id]           = fact.Item.IsFormulaReadOnly;
        }
    }
}
