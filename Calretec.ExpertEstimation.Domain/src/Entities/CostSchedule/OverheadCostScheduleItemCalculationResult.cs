using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CostSchedule
{
	/// <summary>
	/// This is the overhead cost schedule item entity used in the calculated version of the logical business object.
	/// The name calculated is used to distinguish the class from its unconsumed/uncalculated version.
	/// </summary>
	/// <seealso cref="Calretec.ExpertEstimation.Domain.Entities.CostSchedule.CostScheduleItemCalculationResult" />
	/// <seealso cref="Calretec.ExpertEstimation.Domain.Entities.CostSchedule.Calculated.IOverheadCostScheduleItemCalculationResult" />
	[ProtoContract(Surrogate = typeof(OverheadCostScheduleItemCalculationResultSurrogate))]
	public class OverheadCostScheduleItemCalculationResult : CostScheduleItemCalculationResult, IOverheadCostScheduleItemCalculationResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OverheadCostScheduleItemCalculationResult"/> class.
		/// </summary>
		/// <remarks>>
		/// <para>
		/// This constructor overload is only used by serialisation/deserialisation libraries
		/// and the Log Parser application.
		/// </para>
		/// </remarks>
		public OverheadCostScheduleItemCalculationResult()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OverheadCostScheduleItemCalculationResult"/> class.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <param name="costEstimateCalculationResultId">The cost estimate calculation result identifier.</param>
		/// <param name="itemType">Type of the item.</param>
		/// <param name="itemState">State of the item.</param>
		/// <param name="quantity">The quantity.</param>
		public OverheadCostScheduleItemCalculationResult(Guid id,
			Guid costEstimateCalculationResultId,
			CostScheduleItemType itemType,
			CostScheduleItemState itemState,
			decimal? quantity)
			: base(id, costEstimateCalculationResultId, itemType, itemState, quantity)
		{
		}

		/// <summary>
		/// Json.NET uses this overload on load. The overhead variant adds no stored fields of its
		/// own, so every parameter is forwarded to the base constructor in the same order. Its
		/// CompiledFormula is marked JsonIgnore and ProtoIgnore, so it is never restored on load.
		/// </summary>
		[JsonConstructor]
		public OverheadCostScheduleItemCalculationResult(
			Guid id,
			CostScheduleItemType itemType,
			CostScheduleItemState itemState,
			decimal? quantity,
			bool isSummation,
			bool isFormula,
			bool isEffectivelyExcluded,
			decimal? estimatedTotal,
			decimal? estimatedRate,
			decimal? costEstimateEstimatedTotal,
			decimal? costEstimateEstimatedRate,
			decimal? anticipatedRate,
			decimal? anticipatedTotal,
			decimal? itemAnticipatedRate,
			decimal? itemAnticipatedTotal,
			decimal? itemAnticipatedPercentageDifference,
			decimal? anticipatedPercentageDifference,
			IDictionary<ResourceType, decimal?> resourceTypeTotals,
			IDictionary<ResourceType, decimal?> resourceTypeCostEstimateTotals,
			ResourceUsage costEstimateResourceUsage,
			ResourceUsage resourceUsage,
			MatrixItemUsage matrixItemUsage,
			Dictionary<Guid, decimal> carbonFactorUsage,
			Dictionary<Guid, decimal> combinedCarbonFactorUsage,
			Guid costEstimateCalculationResultId,
			Range<int>[] referencedLines,
			Dictionary<string, Calculations.CalculatedEntities.ReferencedDefine> referencedDefines,
			decimal? estimatedTotalExcludingResourcesWithSellRates,
			decimal? costEstimateTotalExcludingResourcesWithSellRates)
			: base(
				id,
				itemType,
				itemState,
				quantity,
				isSummation,
				isFormula,
				isEffectivelyExcluded,
				estimatedTotal,
				estimatedRate,
				costEstimateEstimatedTotal,
				costEstimateEstimatedRate,
				anticipatedRate,
				anticipatedTotal,
				itemAnticipatedRate,
				itemAnticipatedTotal,
				itemAnticipatedPercentageDifference,
				anticipatedPercentageDifference,
				resourceTypeTotals,
				resourceTypeCostEstimateTotals,
				costEstimateResourceUsage,
				resourceUsage,
				matrixItemUsage,
				carbonFactorUsage,
				combinedCarbonFactorUsage,
				costEstimateCalculationResultId,
				referencedLines,
				referencedDefines,
				estimatedTotalExcludingResourcesWithSellRates,
				costEstimateTotalExcludingResourcesWithSellRates)
		{
		}

		/// <summary>
		/// Gets or sets the compiled formula.
		/// </summary>
		/// <value>
		/// The compiled formula.
		/// </value>
		[JsonIgnore]
		[ProtoIgnore]
		public IFormula<OverheadCostScheduleItemCalculationContext>? CompiledFormula { get; set; }
	}
}
