/*
 * Immutable record tying a code to one cost estimate line of one schedule item, with the
 * allocation type; every value is set in the constructor.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

using System;
using Calretec.ExpertEstimation.Enums;

public class DirectScheduleCostEstimateLineAllocationForCodeDataModel
{
	public DirectScheduleCostEstimateLineAllocationForCodeDataModel(Guid scheduleItemId, Guid costEstimateLineId, CodeAllocationType allocationType)
	{
		ScheduleItemId = scheduleItemId;
		CostEstimateLineId = costEstimateLineId;
		AllocationType = allocationType;
	}

	public Guid ScheduleItemId { get; }
	public Guid CostEstimateLineId { get; }
	public CodeAllocationType AllocationType { get; }
}
