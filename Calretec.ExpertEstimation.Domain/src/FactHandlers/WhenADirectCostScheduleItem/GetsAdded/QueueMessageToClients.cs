/*
 * Handles the fact that direct cost schedule items were added by building entity DTOs for them and
 * queuing a client message. The cost estimates the items refer to are fetched in one call, using
 * the distinct set of their estimate ids. Those estimates are then passed with the items to the
 * DTO service, so there is no lookup per item.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.GetsAdded
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemsAdded>
    {
        private readonly IDirectCostScheduleItemDtoDomainService _costScheduleDtoDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, 
            IDirectCostScheduleItemDtoDomainService costScheduleDtoDomainService,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(DirectCostScheduleItemsAdded fact)
        {
            // The hash set drops duplicate estimate ids. For example, three items on estimates A,
            // A and B give the set {A, B}.
            var costEstimateIds =  fact.AddedItems.Select(c => c.CostEstimateId).ToHashSet();
            var costEstimates = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId, costEstimateIds);

            // The DTO service gets both the added items and the estimates fetched above, so it can
            // pair each item with its estimate.
            var costScheduleItemEntityDtos = _costScheduleDtoDomainService.ToEntityDtos(fact.AddedItems,
                costEstimates);

            // A new message is queued on every call, and nothing here merges repeated facts.
            UnitOfWork.QueueMessage(new DirectCostScheduleItemsAddedMessage(fact.ProjectId,
                costScheduleItemEntityDtos, fact.ScopeReferenceId));
        }
    }
}
