/*
 * Prices one quoter's quote lines by handing them to a shared quote line calculator, then copies
 * each computed line into the quoter result and returns the sum of line totals through an out
 * parameter. The independent estimate total goes into the shared context for the line calculation.
 * Adding the allocated share of that total to the quote is left to the caller. Zero factored
 * quantity and zero calculated rate messages are added only after the lines are computed.
 */
#region Using Directives

using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Entities;

#endregion

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.QuoteLine
{
	public class QuotationComparisonQuoteLinesCalculator : IQuotationComparisonQuoteLinesCalculator, IAmAQuotationComparisonCalculatorDependency
	{
		private readonly ISharedQuoteLinesCalculator _sharedQuoteLinesCalculator;
		private readonly IQuotationComparisonCalculatorProjectMessageGenerator _quotationComparisonCalculatorProjectMessageGenerator;

		public QuotationComparisonQuoteLinesCalculator(
			ISharedQuoteLinesCalculator sharedQuoteLinesCalculator,
			IQuotationComparisonCalculatorProjectMessageGenerator quotationComparisonCalculatorProjectMessageGenerator)
		{
			_sharedQuoteLinesCalculator = sharedQuoteLinesCalculator;
			_quotationComparisonCalculatorProjectMessageGenerator = quotationComparisonCalculatorProjectMessageGenerator;
		}

		public void Calculate(IQuotationComparisonQuoterCalculationContext quoterContext, CostEstimateCalculationResult costEstimateResult, IQuotationComparisonQuoterCalculationResultDomainModel quoterResult, out decimal quoteTotal)
		{
			// The shared context is built from the quoter's lines, taken as an array, and the
			// independent estimate total. The shared calculator fills in the calculation models
			// read below.
			var context = new SharedQuoteLinesCalculatorContext(
				quoterContext.QuotationComparisonCalculationModel,
				quoterContext.Quoter,
				quoterContext.Quoter.AutomaticProportioning,
				quoterContext.Quoter.QuoteLines.ToArray(),
				quoterContext.ProjectCurrencies,
				costEstimateResult.Total);

			_sharedQuoteLinesCalculator.Calculate(context);

			// An empty set of calculation models gives a total of 0.
			quoteTotal = context.QuoteLineCalculationModels.Sum(i => i.CalculatedTotal);

			// Adds one domain result per calculated line, in the order of the calculation models.
			foreach (var quoteLine in context.QuoteLineCalculationModels)
			{
				quoterResult.AddQuoteLineCalculationResult(new QuotationComparisonQuoteLineCalculationResultDomainModel(
					quoteLine.Id,
					quoteLine.CalculatedRateInResourceCurrency,
					quoteLine.CalculatedRate,
					quoteLine.RateAdjustment,
					quoteLine.PercentageAllocated,
					quoteLine.CalculatedTotal,
					quoteLine.IndependentCostEstimateValue,
					quoteLine.FactoredQuantity,
					quoteLine.EffectiveFactor,
					quoteLine.RolledUpRate,
					quoteLine.RolledUpTotal));
			}

			// Both checks receive only the quoter context and run after the lines are calculated.
			_quotationComparisonCalculatorProjectMessageGenerator.AddFactoredQuantityZeroProjectMessage(quoterContext);
			_quotationComparisonCalculatorProjectMessageGenerator.AddCalculatedRateZeroProjectMessage(quoterContext);
		}
	}
}
