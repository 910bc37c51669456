/*
 * Works out, for each overhead schedule item whose quantity changed, whether the item can take a
 * pro-rata change, and sends all results to clients in one message. The first fact queues the
 * message with this handler's dictionary. Every fact, the first included, then writes its item's
 * result into that same dictionary instance.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity
{
    public class QueueIsEligibleForProRataMessageToClient : EventHandlerBase, IHandle<OverheadCostScheduleItemQuantityChanged>
    {
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        private bool _messageQueued;
        /// <summary>
        /// Keyed by item id. A repeated item keeps only the result from its latest fact.
        /// </summary>
        private readonly Dictionary<Guid, bool> _eligibleForProRataByItemId = new Dictionary<Guid, bool>();
     
        public QueueIsEligibleForProRataMessageToClient(IUnitOfWork unitOfWork, IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(OverheadCostScheduleItemQuantityChanged fact)
        {
            if (!_messageQueued)
            {
                // The message is queued before any entry is added. It carries only the first
                // fact's project id.
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemIsEligibleForProrataChangedMessage(fact.ProjectId) { EligibleForProRataByItemId = _eligibleForProRataByItemId });
                _messageQueued = true;
            }

            _eligibleForProRataByItemId[fact.Item.Id] = IsItemEligibleForProrata(fact.ProjectId, fact.Item);
        }

        /// <summary>
        /// Returns false for a null item. Otherwise it fetches the item's cost estimate by project
        /// and cost estimate id, and checks that estimate against the item's current quantity.
        /// </summary>
        private bool IsItemEligibleForProrata(Guid projectId, ICostScheduleItem item)
        {
            if (item == null)
            {
                return false;
            }
            
            return CostEstimateValidator.IsEligibleForProrataChange(_costEstimatesQueryDomainService.GetCostEstimate(projectId, item.CostEstimateId), item.Quantity);
        }
    }
}
