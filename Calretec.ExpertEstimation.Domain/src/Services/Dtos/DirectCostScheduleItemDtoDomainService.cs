/*
 * Converts direct cost schedule items into entity DTOs. The generic CreateEntityDto of the cost
 * schedule DTO service fills the fields that all cost schedule items share. ToEntityDto then
 * copies the four fields that belong only to direct items onto that result. ToEntityDtos applies
 * this to a batch, finding each item's cost estimate by its CostEstimateId.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class DirectCostScheduleItemDtoDomainService : DomainService, IDirectCostScheduleItemDtoDomainService
    {
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;

        public DirectCostScheduleItemDtoDomainService(ICostScheduleDtoDomainService costScheduleDtoDomainService)
        {
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
        }

        public DirectCostScheduleItemEntityDto ToEntityDto(IDirectCostScheduleItem item,
            ICostEstimate costEstimate)
        {
            var entityItem = _costScheduleDtoDomainService
                .CreateEntityDto<IDirectCostScheduleItem, DirectCostScheduleItemEntityDto>(item, costEstimate);

            // These fields are set after the shared mapping, so they overwrite any value
            // CreateEntityDto may have written for them.
            entityItem.MatrixItemIdentifier = item.MatrixItemIdentifier;
            entityItem.ProvisionalSum = item.ProvisionalSum;
            entityItem.IsHidden = item.IsHidden;
            entityItem.ZeroSellText = item.ZeroSellText;

            return entityItem;
        }
        
        public DirectCostScheduleItemEntityDto[] ToEntityDtos(IEnumerable<IDirectCostScheduleItem> items,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById)
        {
            // GetValueOrDefault passes null as the estimate when an item's CostEstimateId is not a
            // key in costEstimatesById. The output keeps the input order, one DTO per item.
            var mappedResults = items.Select(i => ToEntityDto(i, costEstimatesById.GetValueOrDefault(i.CostEstimateId)))
                .ToArray();
            return mappedResults;
        }
    }
}
