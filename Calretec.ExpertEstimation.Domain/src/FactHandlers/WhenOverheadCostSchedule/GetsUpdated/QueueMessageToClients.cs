/*
 * Sends clients the overhead cost schedule items that an update touched, as entity DTOs. The
 * handler collects the cost estimate ids those items reference and loads just those estimates for
 * the project. It hands the items and estimates to the DTO domain service, which builds the DTOs,
 * then wraps them in an update message queued on the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.GetsUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemsUpdated>
    {
        private readonly IOverheadCostScheduleItemDtoDomainService
            _overheadCostScheduleItemDtoDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService
            _costEstimatesQueryDomainService;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            IOverheadCostScheduleItemDtoDomainService overheadCostScheduleItemDtoDomainService,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService)
            : base(unitOfWork)
        {
            _overheadCostScheduleItemDtoDomainService =
                overheadCostScheduleItemDtoDomainService;
            _costEstimatesQueryDomainService =
                costEstimatesQueryDomainService;
        }

        public void Handle(OverheadCostScheduleItemsUpdated fact)
        {
            // A set removes repeats, so an estimate shared by several updated items is requested
            // once.
            var costEstimateIds =
                fact.UpdatedItems
                    .Select(c => c.CostEstimateId)
                    .ToHashSet();

            // Only the referenced estimates are fetched, keyed by id so the DTO service can
            // resolve each item's estimate.
            IDictionary<Guid, IUpdatableCostEstimate>
                costEstimatesById =
                    _costEstimatesQueryDomainService.GetCostEstimatesById(
                        fact.ProjectId,
                        costEstimateIds);

            OverheadCostScheduleItemEntityDto[]
                dtos =
                    _overheadCostScheduleItemDtoDomainService.ToEntityDtos(
                        fact.UpdatedItems,
                        costEstimatesById);

            OverheadCostScheduleUpdatedMessage
                message =
                    new OverheadCostScheduleUpdatedMessage(fact.ProjectId, dtos);
            // The message is handed to the unit of work rather than sent from here.
            UnitOfWork.QueueMessage(message);
        }
    }
}
