/*
 * Converts overhead cost schedule items into entity DTOs, either one item with its cost estimate
 * or many items at once.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IOverheadCostScheduleItemDtoDomainService
	{
		OverheadCostScheduleItemEntityDto ToEntityDto(IOverheadCostScheduleItem item, ICostEstimate costEstimate);
		/// <summary>
		/// The bulk form takes the cost estimates keyed by Guid instead of one estimate per item.
		/// </summary>
		OverheadCostScheduleItemEntityDto[] ToEntityDtos(IEnumerable<IOverheadCostScheduleItem> items, IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById);
	}
}
