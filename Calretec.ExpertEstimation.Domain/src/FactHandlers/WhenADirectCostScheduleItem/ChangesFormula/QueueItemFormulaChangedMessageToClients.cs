/*
 * Collects formula changes of direct cost schedule items into one
 * DirectCostScheduleItemFormulasChangedMessage per handler instance. The first fact queues it with
 * the project id and two dictionaries. Each fact then records the item's formula text and whether
 * it is a summation formula, and the flag prevents a second message.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesFormula
{
    public class QueueItemFormulaChangedMessageToClients :
        EventHandlerBase,
        IHandle<DirectCostScheduleItemFormulaChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, string> _formulaByItemId = new Dictionary<Guid, string>();
        /// <summary>
        /// Holds entries for exactly the same item ids as the formula dictionary, because both are
        /// written together on every call.
        /// </summary>
        private readonly Dictionary<Guid, bool> _isSummationFormulaByItemId = new Dictionary<Guid, bool>();

        public QueueItemFormulaChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(DirectCostScheduleItemFormulaChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new DirectCostScheduleItemFormulasChangedMessage(fact.ProjectId)
                    {
                        FormulaByItemId = _formulaByItemId,
                        IsSummationFormulaByItemId = _isSummationFormulaByItemId,
                    });
                _messageQueued = true;
            }

            _formulaByItemId[fact.Item.Id] = fact.Item.Formula;
            // The summation flag comes from the fact, while the formula is read from the item.
            // Repeated facts for one item keep the latest pair.
            _isSummationFormulaByItemId[fact.Item.Id] = fact.IsSummationFormula;
        }
    }
}
