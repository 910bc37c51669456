/*
 * Declares building entity DTOs for direct cost schedule items. A single item is passed with its
 * cost estimate, while a sequence of items has its estimates looked up in a dictionary keyed by
 * Guid.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IDirectCostScheduleItemDtoDomainService
{
    DirectCostScheduleItemEntityDto ToEntityDto(IDirectCostScheduleItem item, ICostEstimate costEstimate);

    DirectCostScheduleItemEntityDto[] ToEntityDtos(IEnumerable<IDirectCostScheduleItem> items, 
        IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById);
}
