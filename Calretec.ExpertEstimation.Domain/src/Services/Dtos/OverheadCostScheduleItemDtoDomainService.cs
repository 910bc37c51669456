/*
 * Builds overhead cost schedule item entity DTOs by handing each item and its cost estimate to the
 * shared cost schedule DTO service, which does the actual conversion through its generic
 * CreateEntityDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class OverheadCostScheduleItemDtoDomainService : DomainService, IOverheadCostScheduleItemDtoDomainService
    {
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;

        public OverheadCostScheduleItemDtoDomainService(ICostScheduleDtoDomainService costScheduleDtoDomainService)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
        }

        public OverheadCostScheduleItemEntityDto ToEntityDto(IOverheadCostScheduleItem item,
                                                             ICostEstimate costEstimate)
        {
            // The type arguments fix the source as an overhead item and the produced type as
            // OverheadCostScheduleItemEntityDto.
            return _costScheduleDtoDomainService.CreateEntityDto<IOverheadCostScheduleItem, OverheadCostScheduleItemEntityDto>(item, costEstimate);
        }

        public OverheadCostScheduleItemEntityDto[] ToEntityDtos(IEnumerable<IOverheadCostScheduleItem> items,
                                                                IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById)
        {
            // Each item's cost estimate is found by its CostEstimateId through GetValueOrDefault;
            // the array keeps the order of the items, one DTO per item.
            return items.Select(i => ToEntityDto(i, costEstimatesById.GetValueOrDefault(i.CostEstimateId))).ToArray();
        }
    }
}
