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
	/// This is the direct cost schedule item entity used in the calculated version of the logical business object.
	/// The name calculated is used to distinguish the class from its unconsumed/uncalculated version.
	/// </summary>
	/// <seealso cref="Calretec.ExpertEstimation.Domain.Entities.CostSchedule.CostScheduleItemCalculationResult" />
	/// <seealso cref="Calretec.ExpertEstimation.Domain.Entities.CostSchedule.Calculated.IDirectCostScheduleItemCalculationResult" />
	[ProtoContract(Surrogate = typeof(DirectCostScheduleItemCalculationResultSurrogate))]
	public class DirectCostScheduleItemCalculationResult : CostScheduleItemCalculationResult, IDirectCostScheduleItemCalculationResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DirectCostScheduleItemCalculationResult"/> class.
		/// </summary>
		/// <remarks>>
		/// <para>
		/// This constructor overload is only used by serialisation/deserialisation libraries
		/// and the Log Parser application.
		/// </para>
		/// </remarks>
		public DirectCostScheduleItemCalculationResult()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DirectCostScheduleItemCalculationResult"/> class.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <param name="costEstimateCalculationResultId">The cost estimate calculation result identifier.</param>
		/// <param name="itemType">Type of the item.</param>
		/// <param name="itemState">State of the item.</param>
		/// <param name="quantity">The quantity.</param>
		/// <param name="isHidden">if set to <c>true</c> [is hidden].</param>
		public DirectCostScheduleItemCalculationResult(
			Guid id,
			Guid costEstimateCalculationResultId,
			CostScheduleItemType itemType,
			CostScheduleItemState itemState,
			decimal? quantity,
			bool isHidden)
			: base(id, costEstimateCalculationResultId, itemType, itemState, quantity)
		{
			// IsHidden has a private setter and is set only by constructors. Visibility is fixed
			// for the life of this result.
			this.IsHidden = isHidden;
		}

		/// <summary>
		/// Json.NET uses this overload on load. The "IH" key binds to isHidden by property name,
		/// and every other parameter is forwarded in the base constructor's order.
		/// </summary>
		[JsonConstructor]
		public DirectCostScheduleItemCalculationResult(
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
			bool isHidden,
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
			// IsHidden is assigned after the base constructor runs, because it is declared on this
			// class. It is the only value the direct variant adds to the base payload.
			this.IsHidden = isHidden;
		}

		/// <summary>
		/// Gets or sets the compiled formula.
		/// </summary>
		/// <value>
		/// The compiled formula.
		/// </value>
		[JsonIgnore]
		[ProtoIgnore]
		public IFormula<DirectCostScheduleItemCalculationContext>? CompiledFormula { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the schedule item is hidden.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is hidden; otherwise, <c>false</c>.
		/// </value>
		[JsonProperty("IH")]
		public bool IsHidden { get; private set; }
	}
}
