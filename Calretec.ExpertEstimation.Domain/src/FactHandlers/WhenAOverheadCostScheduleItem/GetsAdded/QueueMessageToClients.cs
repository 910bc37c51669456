/*
 * Turns a batch of newly added overhead cost schedule items into client DTOs and queues one
 * message per fact carrying them. The distinct cost estimate ids of the items are looked up once
 * for the project. The resulting map goes to the DTO service with the items, so each DTO is built
 * against its estimate. The fact's project id and scope reference id are passed to the message
 * unchanged.
 */
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.GetsAdded
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemsAdded>
    {
        private readonly IOverheadCostScheduleItemDtoDomainService _overheadCostScheduleItemDtoDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IOverheadCostScheduleItemDtoDomainService overheadCostScheduleItemDtoDomainService,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _overheadCostScheduleItemDtoDomainService = overheadCostScheduleItemDtoDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(OverheadCostScheduleItemsAdded fact)
        {
            // ToHashSet drops repeats, so three items that share two estimates query only two ids.
            var costEstimateIds = fact.AddedItems.Select(c => c.CostEstimateId).ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId, costEstimateIds, false);

            var addedItemDtos = _overheadCostScheduleItemDtoDomainService.ToEntityDtos(fact.AddedItems, 
                costEstimatesById);

            UnitOfWork.QueueMessage(new OverheadCostScheduleItemsAddedMessage(fact.ProjectId, addedItemDtos, fact.ScopeReferenceId));
        }
    }
}
