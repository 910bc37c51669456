/*
 * Computes one quoter's totals within a quotation comparison and appends them to the shared
 * comparison result. An optional independent cost estimate is first turned into an entity, given a
 * calculation context and run through the cost estimate calculator. If it uses comparison
 * resources, project messages are raised and its total is zeroed. The quote lines are then priced
 * by the injected lines calculator, and the independent total is added in proportion to the summed
 * line allocations. A status text and further messages follow. This order matters: the lines
 * calculator reads the independent total, and the allocation sum reads the line results it
 * produces.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.QuoteLine;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimateCalculationResults;

#endregion

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Quote
{
	public class QuotationComparisonQuoterCalculator : DomainService, IQuotationComparisonQuoterCalculator, IAmAQuotationComparisonCalculatorDependency
	{
		private readonly ICostEstimateCalculator _costEstimateCalculator;
		private readonly IQuotationComparisonIndependentCostEstimateContextBuilder _quotationComparisonIndependentCostEstimateContextBuilder;
		private readonly IQuotationComparisonCalculatorProjectMessageGenerator _quotationComparisonCalculatorProjectMessageGenerator;
		private readonly IQuotationComparisonQuoteLinesCalculator _quotationComparisonQuoteLinesCalculator;

		public QuotationComparisonQuoterCalculator(
			ICostEstimateCalculator costEstimateCalculator,
			IQuotationComparisonIndependentCostEstimateContextBuilder quotationComparisonIndependentCostEstimateContextBuilder,
			IQuotationComparisonCalculatorProjectMessageGenerator quotationComparisonCalculatorProjectMessageGenerator,
			IQuotationComparisonQuoteLinesCalculator quotationComparisonQuoteLinesCalculator)
		{
			_costEstimateCalculator = costEstimateCalculator;
			_quotationComparisonIndependentCostEstimateContextBuilder = quotationComparisonIndependentCostEstimateContextBuilder;
			_quotationComparisonCalculatorProjectMessageGenerator = quotationComparisonCalculatorProjectMessageGenerator;
			_quotationComparisonQuoteLinesCalculator = quotationComparisonQuoteLinesCalculator;
		}

		public void Calculate(IQuotationComparisonQuoterCalculationContext quoterContext)
		{
			var quoterResult = new QuotationComparisonQuoterCalculationResultDomainModel(quoterContext.Quoter.Id);
			// Starts as an empty result with zero totals, so the lines calculator and the addition
			// below still have a value when there is no usable independent estimate.
			var independentCalculationResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0, 0);

			// The estimate is calculated only when it exists and has at least one line.
			if (quoterContext.IndependentCostEstimate != null && quoterContext.IndependentCostEstimate.Lines.Any())
			{
				var independentCostEstimate = quoterContext.IndependentCostEstimate.ToEntity();
				var calculationContext = _quotationComparisonIndependentCostEstimateContextBuilder.Build(quoterContext, independentCalculationResult, independentCostEstimate);

				_costEstimateCalculator.Calculate(calculationContext, independentCostEstimate, independentCalculationResult, false);

				var projectMessages = GenerateProjectMessagesForUsingComparisonResourcesInCostEstimate(quoterContext, independentCalculationResult).ToArray();

				if (projectMessages.Any())
				{
					quoterContext.ProjectMessages.AddRange(projectMessages);
					// After a clash the independent estimate contributes nothing to the lines or
					// to the quote total; only the messages remain to report it.
					independentCalculationResult.Total = 0;
				}
			}

			// The lines calculator fills quoterResult with one result per line and returns the sum
			// of the line totals through the out parameter.
			_quotationComparisonQuoteLinesCalculator.Calculate(quoterContext, independentCalculationResult, quoterResult, out var quoteLinesTotal);

			quoterResult.CalculatedTotal = quoteLinesTotal;

			var totalPercentageAllocated = quoterResult.QuoteLineCalculationResults.Sum(line => line.CalculatedPercentageAllocated);
			var quoteTotal = quoteLinesTotal + (independentCalculationResult.Total * totalPercentageAllocated ?? 0);

			quoterResult.IndependentCostEstimateCalculationResult = CostEstimateCalculationResultTranslation.ToDomainModel(independentCalculationResult);
			quoterResult.QuoteTotal = quoteTotal;

			// The status is based on the quote line total alone, without the independent share.
			var quoterStatus = BuildQuoterStatus(quoterContext, quoteLinesTotal);
			quoterResult.Status = quoterStatus;

			GenerateProjectMessages(quoterContext, totalPercentageAllocated, independentCalculationResult);

			// The result is added last, after every field has been set.
			quoterContext.Result.AddResult(quoterResult);
		}

		/// <summary>
		/// Counts lines with a zero quoter rate as unpriced. Lines whose QuoterId is not this
		/// quoter's id are reported as coming from a different quoter, along with their share of
		/// the line total. For example, such lines totalling 250 out of 1000 give 0.25, formatted
		/// with P2. When the total is zero, the share is left out to avoid dividing by zero.
		/// </summary>
		private static string BuildQuoterStatus(IQuotationComparisonQuoterCalculationContext quoterContext, decimal calculatedTotal)
		{
			var unpricedLines = quoterContext.Quoter.QuoteLines.Count(l => l.QuotersRate == decimal.Zero);

			var additionalDetails = string.Empty;

			var finalQuoterLines = quoterContext.Quoter.QuoteLines.Where(line => line.QuoterId != quoterContext.Quoter.Id).ToArray();
			if (finalQuoterLines.Length > 0)
			{
				var percentStatus = string.Empty;
				if (!calculatedTotal.IsZero())
				{
					var percentPriced = finalQuoterLines.Sum(quoteLine => quoteLine.CalculatedTotal) / calculatedTotal;
					percentStatus = $" ({percentPriced:P2})";
				}

				additionalDetails = $", {finalQuoterLines.Length} from a different quoter{percentStatus}";
			}

			return $"{unpricedLines} unpriced {unpricedLines.Pluralize("resource", "resources")}{additionalDetails}";
		}

		/// <summary>
		/// Runs the above-one and under-one allocation checks, then the reconfirmation check, all
		/// through the shared message generator.
		/// </summary>
		private void GenerateProjectMessages(IQuotationComparisonQuoterCalculationContext quoterContext, decimal? totalPercentageAllocated, CostEstimateCalculationResult costEstimateResult)
		{
			_quotationComparisonCalculatorProjectMessageGenerator.AddTotalPercentageAllocatedAboveOneProjectMessage(quoterContext, totalPercentageAllocated, costEstimateResult);
			_quotationComparisonCalculatorProjectMessageGenerator.AddTotalPercentageAllocatedUnderOneProjectMessage(quoterContext, totalPercentageAllocated, costEstimateResult);

			_quotationComparisonCalculatorProjectMessageGenerator.AddReconfirmationProjectMessage(quoterContext);
		}

		/// <summary>
		/// Yields one message for each use of a comparison resource by an independent estimate
		/// line. Each message names the resource, quoter and comparison, and points at the first
		/// line that uses that resource. The query is lazy, and a resource used on several lines
		/// produces several messages, each pointing at that same first line.
		/// </summary>
		private static IEnumerable<ProjectMessage> GenerateProjectMessagesForUsingComparisonResourcesInCostEstimate(IQuotationComparisonQuoterCalculationContext quoterContext, CostEstimateCalculationResult costEstimateResult)
		{
			return costEstimateResult
				.LineResults
				.SelectMany(lineResult => lineResult.ResourceUsage.Resources)
				.Where(independentCostResourceId => quoterContext.ComparisonResourcesByResourceId.ContainsKey(independentCostResourceId))
				.Select(independentCostResourceId => new
				{
					independentCostResourceId,
					firstLineId = costEstimateResult.LineResults.First(l => l.ResourceUsage.Resources.Contains(independentCostResourceId)).Id,
				})
				.Select(a => new QuotationComparisonInvalidResourceInIndependentCostEstimateProjectMessage(
					quoterContext.CalculatedResourcesById[a.independentCostResourceId].Name,
					quoterContext.Quoter.Name,
					quoterContext.QuotationComparisonCalculationModel.Name,
					quoterContext.Quoter.Id,
					a.firstLineId));
		}
	}
}
