/*
 * Immutable input for SubcontractorComparisonCalculator. It holds the quoted rate, the independent
 * cost estimate percent and total, four candidate quantities, the cost estimate total, two factors
 * and mode flags. Nullable fields mark values that may be absent, which the calculator treats as
 * zero, carries as null or replaces with another quantity.
 */
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison
{
	public sealed class SubcontractorItemCalculationRequest
	{
		/// <summary>
		/// All four quantity arguments are decimal?, so swapping them compiles without error. Their
		/// order is quantity, estimated, override, then override estimated.
		/// </summary>
		public SubcontractorItemCalculationRequest(decimal? itemQuotedRate, decimal? independentCostEstimatePercent, decimal independentCostEstimateCalculationTotal, decimal? quantity, decimal? estimatedQuantity, decimal? overrideQuantity, decimal? overrideEstimatedQuantity, decimal costEstimateCalculationResultTotal, decimal subcontractorFactor, decimal itemFactor, BaseResourceState resourceState, bool isSelfPerformingSubcontractor, bool useQuantityOnly)
		{
			ItemQuotedRate = itemQuotedRate;
			IndependentCostEstimatePercent = independentCostEstimatePercent;
			IndependentCostEstimateCalculationTotal = independentCostEstimateCalculationTotal;
			CostEstimateCalculationResultTotal = costEstimateCalculationResultTotal;
			SubcontractorFactor = subcontractorFactor;
			ItemFactor = itemFactor;
			IsSelfPerformingSubcontractor = isSelfPerformingSubcontractor;
			UseQuantityOnly = useQuantityOnly;
			Quantity = quantity;
			EstimatedQuantity = estimatedQuantity;
			OverrideQuantity = overrideQuantity;
			OverrideEstimatedQuantity = overrideEstimatedQuantity;
			ResourceState = resourceState;
		}

		public decimal? ItemQuotedRate { get; }
		public decimal? IndependentCostEstimatePercent { get; }
		/// <summary>
		/// Unlike the percent, this is not nullable, and it is multiplied by the percent to give
		/// the allocated share.
		/// </summary>
		public decimal IndependentCostEstimateCalculationTotal { get; }
		public decimal? Quantity { get; }
		public decimal? EstimatedQuantity { get; }
		public decimal? OverrideQuantity { get; }
		public decimal? OverrideEstimatedQuantity { get; }
		public decimal CostEstimateCalculationResultTotal { get; }
		/// <summary>
		/// This and ItemFactor multiply into the effective factor applied to the quoted rate.
		/// Self-performing items ignore both.
		/// </summary>
		public decimal SubcontractorFactor { get; }
		public decimal ItemFactor { get; }
		public bool IsSelfPerformingSubcontractor { get; }
		public BaseResourceState ResourceState { get; }
		/// <summary>
		/// When true, non-self-performing items do not consult the estimated quantities.
		/// </summary>
		public bool UseQuantityOnly { get; }
	}
}
