/*
 * Tells clients whether each direct cost schedule item whose quantity changed is eligible for a
 * pro rata change. The first handled fact queues one message that carries this handler's own
 * dictionary. Each fact, including that first one, then writes its item's eligibility into the
 * same dictionary, so later facts add entries rather than queuing more messages.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
    using Calretec.ExpertEstimation.Domain.Services.Query;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Domain.Repositories;
    using ICostScheduleItem = Domain.Interfaces.ICostScheduleItem;


    public class QueueIsEligibleForProRataMessageToClient : EventHandlerBase,
                                                            IHandle<DirectCostScheduleItemQuantityChanged>
    {
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        /// <summary>
        /// Keyed by schedule item id. A later fact for the same item overwrites the earlier result,
        /// so item A changed twice leaves one entry holding the second result.
        /// </summary>
        private readonly Dictionary<Guid, bool> _eligibleForProRataByItemId = new Dictionary<Guid, bool>();
        /// <summary>
        /// Only ever set to true, so this instance queues at most one message.
        /// </summary>
        private bool _messageQueued;

        public QueueIsEligibleForProRataMessageToClient(IUnitOfWork unitOfWork, IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService)
            : base(unitOfWork)
        {
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(DirectCostScheduleItemQuantityChanged fact)
        {
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new DirectCostScheduleItemIsEligibleForProrataChangedMessage(fact.ProjectId) { EligibleForProRataByItemId = _eligibleForProRataByItemId });
                _messageQueued = true;
            }

            // Eligibility comes from CostEstimateValidator, which compares the item's current
            // Quantity against the cost estimate found by project id and the item's
            // CostEstimateId.
            _eligibleForProRataByItemId[fact.Item.Id] = IsItemEligibleForProrata(fact.ProjectId, fact.Item);
        }

        private bool IsItemEligibleForProrata(Guid projectId, ICostScheduleItem item)
        {
            if (item == null)
            {
                return false;
            }
            
            return CostEstimateValidator.IsEligibleForProrataChange(_costEstimatesQueryDomainService.GetCostEstimate(projectId, item.CostEstimateId),
                                                                    item.Quantity);
        }
    }
}
