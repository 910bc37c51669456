/*
 * Result of one subcontractor item calculation, set in the constructor; only SubcontractorRate can
 * be reassigned afterwards.
 */
namespace Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison
{
	public sealed class SubcontractorItemCalculationResponse
	{
		public SubcontractorItemCalculationResponse(decimal? independentCostEstimateAllocatedTotal, decimal costEstimateCalculationResultTotal, decimal effectiveFactor, decimal? factoredRate, decimal? quotedTotalFactored, decimal rate, decimal total)
		{
			IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
			CostEstimateCalculationResultTotal = costEstimateCalculationResultTotal;
			EffectiveFactor = effectiveFactor;
			FactoredRate = factoredRate;
			QuotedTotalFactored = quotedTotalFactored;
			SubcontractorRate = rate;
			SubcontractorTotal = total;
			// Nulls count as zero and the cost estimate total is left out. With a quoted total of
			// 110 and an allocation of 100 this is 210, while SubcontractorTotal with estimate 40
			// is 250.
			QuotedTotalIncludingIndependentCostEstimateValue = QuotedTotalFactored.GetValueOrDefault() + IndependentCostEstimateAllocatedTotal.GetValueOrDefault();
		}

		public decimal EffectiveFactor { get; }
		public decimal? FactoredRate { get; }
		public decimal? QuotedTotalFactored { get; }
		public decimal? IndependentCostEstimateAllocatedTotal { get; }
		public decimal QuotedTotalIncludingIndependentCostEstimateValue { get; }
		public decimal CostEstimateCalculationResultTotal { get; }
		/// <summary>
		/// Unlike the other properties this one is settable, so after construction it need not
		/// equal SubcontractorTotal divided by the quantity.
		/// </summary>
		public decimal SubcontractorRate { get; set; }
		public decimal SubcontractorTotal { get; }
	}
}
