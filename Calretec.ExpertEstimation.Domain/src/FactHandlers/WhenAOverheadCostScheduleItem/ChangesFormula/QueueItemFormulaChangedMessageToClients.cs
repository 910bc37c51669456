/*
 * Batches the new formula of each overhead cost schedule item whose formula changed, together with
 * a summation flag, into one message for clients. The first fact queues the message holding both
 * dictionaries while they are still empty. Each fact then writes its entries into them, and for a
 * repeated item id the latest value wins.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesFormula
{
    public class QueueItemFormulaChangedMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemFormulaChanged>
    {
        private bool _messageQueued;

        private readonly Dictionary<Guid, string> _formulaByItemId = new Dictionary<Guid, string>();

        private readonly Dictionary<Guid, bool> _isSummationFormulaByItemId = new Dictionary<Guid, bool>();

        public QueueItemFormulaChangedMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemFormulaChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemFormulasChangedMessage(fact.ProjectId)
                {
                    FormulaByItemId = _formulaByItemId,
                    IsSummationFormulaByItemId = _isSummationFormulaByItemId
                });

                _messageQueued = true;
            }

            _formulaByItemId[fact.Item.Id] = fact.Item.Formula;
            // The summation flag comes from the fact rather than from the item, unlike the formula
            // on the line before.
            _isSummationFormulaByItemId[fact.Item.Id] = fact.IsSummationFormula;
        }
    }
}
