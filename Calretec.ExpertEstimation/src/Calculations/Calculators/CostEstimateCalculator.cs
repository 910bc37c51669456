/*
 * Calculates a cost estimate's total and aggregates its resource and matrix item usage. It first
 * creates one line result per line in parallel, each with its compiled formula, and then
 * calculates the lines one at a time in ascending LineNumber order. The results are written into
 * the caller's estimateResult, which is cleared first. If cancellation is requested, the method
 * returns partway through without assigning Total.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators;

public class CostEstimateCalculator : ICostEstimateCalculator
{
    private readonly ICostEstimateLineCalculator _costEstimateLineCalculator;
    private readonly IFormulaFactory<CostEstimateLineCalculationContext> _formulaFactory;
    private readonly System.Func<ICostEstimateLineCalculationResult>     _costEstimateLineResultFactory;

    public CostEstimateCalculator(ICostEstimateLineCalculator costEstimateLineCalculator, IFormulaFactory<CostEstimateLineCalculationContext> formulaFactory, System.Func<ICostEstimateLineCalculationResult> costEstimateLineResultFactory)
    {
        _costEstimateLineCalculator   = costEstimateLineCalculator;
        _formulaFactory               = formulaFactory;
        _costEstimateLineResultFactory = costEstimateLineResultFactory;
    }

    public void Calculate(ICostEstimateCalculationContext costEstimateContext, ICostEstimate estimate, ICostEstimateCalculationResult estimateResult,
                          bool isParentCostScheduleItemExcludedFromProject)
    {
        // The caller's collections are reused, so they are cleared here. Without this, a second
        // run on the same result object would append to the output of the first run.
        estimateResult.LineResults.Clear();
        estimateResult.ResourceUsage.Clear();
        estimateResult.MatrixItemUsage.Clear();
        
        var sum                      = decimal.Zero;
        // A concurrent dictionary is used because the parallel loop below adds to it from several
        // threads. Entries are keyed by line Id, so when two lines share an Id, TryAdd keeps only
        // one of them.
        var lineResultsByLineId      = new ConcurrentDictionary<System.Guid, ICostEstimateLineCalculationResult>();

        // Only result creation and formula compilation run in parallel. Calculation waits for the
        // ordered sequential loop below, so each line is calculated after every line with a lower
        // LineNumber.
        Parallel.ForEach(estimate.Lines, line =>
        {
            var item = _costEstimateLineResultFactory.Invoke();
            item.Id = line.Id;
            item.LineNumber   = line.LineNumber;
            item.CompiledFormula = _formulaFactory.Create(line.Formula, false);
            lineResultsByLineId.TryAdd(line.Id, item);
        });

        foreach (var line in estimate.Lines.OrderBy(l => l.LineNumber))
        {
            // Cancellation is checked before each line. When it fires, LineResults holds only the
            // lines calculated so far, and Total keeps its previous value.
            if (costEstimateContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Every line was added in the parallel pass, so this throws only if the lookup finds
            // no result for the line's Id.
            if (!lineResultsByLineId.TryGetValue(line.Id, out var result))
            {
                throw new ExpertEstimationException("Missing Cost Estimate Line Result we just created");
            }

            _costEstimateLineCalculator.Calculate(costEstimateContext, line, result);
            estimateResult.LineResults.Add(result);
            
            // A line counts toward the total only if it is contributing and uses at least one
            // resource, and a null Total counts as zero. For example, contributing totals of 10,
            // null and 5 give a sum of 15.
            if (result.IsContributingLine && result.ResourceUsage.Resources.Any())
            {
                sum += result.Total ?? 0.0M;
                // When the parent item is excluded, the line's total is still summed, but its
                // usage quantities are not aggregated.
                if (!isParentCostScheduleItemExcludedFromProject)
                {
                    estimateResult.MatrixItemUsage.AddQuantities(new[] { result.MatrixItemUsage }, 1.0M, 1.0M);
                    estimateResult.ResourceUsage.AddQuantities(new[] { result.ResourceUsage }, 1.0m, false);
                }
            }
        }

        estimateResult.Total = sum;
    }
}
