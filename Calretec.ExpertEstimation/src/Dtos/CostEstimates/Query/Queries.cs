/*
 * Contracts for asking for one schedule item's cost estimate: the request names the item by Guid,
 * and the response carries the resulting CostScheduleCostEstimateDto.
 */
namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
	using ProtoBuf;
	using System;

	using Calretec.ExpertEstimation.Dtos.Resources;
	using Calretec.ExpertEstimation.Interfaces;
	using Calretec.ExpertEstimation.Attributes;

	




	/// <summary>
	/// Inherits both IRequest and IRequestResponse, so an implementation must satisfy both
	/// contracts as well as carry the item id.
	/// </summary>
	public interface IGetScheduleItemCostEstimateRequest : IRequest, IRequestResponse
	{
		Guid ScheduleItemId { get; set; }
	}

	public interface IGetScheduleItemCostEstimateResponse
	{
		CostScheduleCostEstimateDto ScheduleItemCostEstimate { get; set; }
	}
}
