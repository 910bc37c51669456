/*
 * Works out one subcontractor item's total and rate. Self-performing items take the cost estimate
 * total as it is and reject override quantities. Other items add three parts: the factored quoted
 * amount, a share of the independent cost estimate and the cost estimate total. The response
 * carries these parts next to the final rate and total.
 */
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison
{
	public sealed class SubcontractorComparisonCalculator : ISubcontractorComparisonCalculator, IAmAQuotationComparisonCalculatorDependency
	{
		public SubcontractorItemCalculationResponse CalculateSubcontractorItem(SubcontractorItemCalculationRequest request)
		{
			if (request.IsSelfPerformingSubcontractor)
			{
				return GetSelfPerformingResponse(request);
			}

			// ?? applies after the multiplication, so a null percent makes the allocation zero.
			// For example, 0.1 × 1000 gives 100.
			var independentCostEstimatedAllocatedTotal = request.IndependentCostEstimatePercent * request.IndependentCostEstimateCalculationTotal ?? 0;
			var effectiveFactor = request.SubcontractorFactor * request.ItemFactor;

			// A missing quoted rate stays null and carries through to quotedTotalFactored, which
			// GetTotal then counts as zero.
			var factoredRate = request.ItemQuotedRate == null
				? null as decimal?
				: effectiveFactor * request.ItemQuotedRate.GetValueOrDefault();

			// Quantity is taken as the override quantity, then the quantity. Unless
			// UseQuantityOnly is set, an override estimated quantity or an estimated quantity wins
			// over both.
			var quantity = request.OverrideQuantity ?? request.Quantity;
			if (!request.UseQuantityOnly)
			{
				quantity = request.OverrideEstimatedQuantity ?? request.EstimatedQuantity ?? quantity;
			}
			var quotedTotalFactored = factoredRate == null || quantity == null
				? null as decimal?
				: factoredRate * quantity;

			var total = GetTotal(quotedTotalFactored, independentCostEstimatedAllocatedTotal, request.CostEstimateCalculationResultTotal);
			// A null quantity divides by 1, so the rate equals the total, while a zero quantity
			// throws DivideByZeroException. Example: rate 10 with factors 1.1 and 2 gives 22. Over
			// quantity 5 that is 110, and adding allocation 100 and estimate 40 gives 250, so the
			// rate is 50.
			var rate = total / quantity.GetValueOrDefault(1);

			return new SubcontractorItemCalculationResponse(independentCostEstimatedAllocatedTotal, request.CostEstimateCalculationResultTotal, effectiveFactor, factoredRate, quotedTotalFactored, rate, total);
		}

		private static SubcontractorItemCalculationResponse GetSelfPerformingResponse(SubcontractorItemCalculationRequest request)
		{
			if (request.OverrideQuantity != null)
			{
				throw new ValidationException("Self Performing Subcontractor cannot have an Override Quantity.");
			}
			if (request.OverrideEstimatedQuantity != null)
			{
				throw new ValidationException("Self Performing Subcontractor cannot have an Estimated Quantity.");
			}

			var costEstimateCalculationResultTotal = request.CostEstimateCalculationResultTotal;
			// A null quantity gives a null rate, which is reported as 0 in the rate field, and a
			// zero quantity throws DivideByZeroException.
			var factoredRate = costEstimateCalculationResultTotal / request.Quantity;

			// Uses factor 1.0 and a null allocation. The estimate total stands as both the quoted
			// total and the total.
			return new SubcontractorItemCalculationResponse(null, costEstimateCalculationResultTotal, 1.0m, factoredRate, costEstimateCalculationResultTotal, factoredRate.GetValueOrDefault(), costEstimateCalculationResultTotal);
		}

		private static decimal GetTotal(decimal? quotedTotalFactored, decimal independentCostEstimateTotal, decimal costEstimateCalculationResultTotal) => quotedTotalFactored.GetValueOrDefault() + independentCostEstimateTotal + costEstimateCalculationResultTotal;


	}
}
