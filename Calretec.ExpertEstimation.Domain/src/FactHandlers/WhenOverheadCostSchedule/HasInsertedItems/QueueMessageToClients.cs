/*
 * When overhead cost schedule items are inserted, builds client-facing DTOs for them and queues
 * one message carrying those DTOs on the unit of work. The handler first collects the distinct
 * cost estimate ids the inserted items refer to, loads those estimates in a single query, and
 * hands both the items and the loaded estimates to the DTO service so each DTO can be built from
 * its item and its estimate.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.HasInsertedItems
{
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<Facts.OverheadCostSchedule.OverheadCostScheduleItemsInserted>,
        IHandleFacts
    {
        private readonly IOverheadCostScheduleItemDtoDomainService _overheadCostScheduleItemDtoDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IOverheadCostScheduleItemDtoDomainService overheadCostScheduleItemDtoDomainService, IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _overheadCostScheduleItemDtoDomainService = overheadCostScheduleItemDtoDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(Facts.OverheadCostSchedule.OverheadCostScheduleItemsInserted fact)
        {
            // ToHashSet drops duplicates, so items sharing an estimate cause a single lookup;
            // three items on estimates A, A and B query only A and B.
            var ids = fact.InsertedItems.Select(c => c.CostEstimateId).ToHashSet();
            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId, ids, false);
            var dtos = _overheadCostScheduleItemDtoDomainService.ToEntityDtos(fact.InsertedItems, costEstimatesById);
            UnitOfWork.QueueMessage(new OverheadCostScheduleItemsInsertedMessage(fact.ProjectId, dtos));
        }
    }
}
