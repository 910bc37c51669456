/*
 * Tells clients about newly inserted direct cost schedule items. It gathers the cost estimates
 * those items reference, converts the items to entity DTOs with the estimates by id, and queues a
 * single insertion message for the project on the unit of work.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.HasInsertedItems
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemsInserted>
    {
        private readonly IDirectCostScheduleItemDtoDomainService _costScheduleDtoDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            IDirectCostScheduleItemDtoDomainService costScheduleDtoDomainService,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService)
            : base(unitOfWork)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(DirectCostScheduleItemsInserted fact)
        {
            // Distinct estimate ids go into one query; four items on estimates 3, 3, 3 and 9 ask
            // for just {3, 9}.
            var costEstimateIds = fact.InsertedItems
                .Select(c => c.CostEstimateId)
                .ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(
                fact.ProjectId,
                costEstimateIds,
                false);

            // The DTO service receives the full inserted list together with the map keyed by
            // estimate id that the query returned.
            var itemsDtos = _costScheduleDtoDomainService
                .ToEntityDtos(fact.InsertedItems, costEstimatesById);

            var message = new DirectCostScheduleItemsInsertedMessage(fact.ProjectId, itemsDtos);
            UnitOfWork.QueueMessage(message);
        }
    }
}
