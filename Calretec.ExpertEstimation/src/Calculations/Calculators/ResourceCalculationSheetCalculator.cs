/*
 * Evaluates a resource calculation sheet in three stages. It first rebuilds the result list with
 * one result per sheet line, each carrying the Id, line number and a formula from the formula
 * factory. It then has the line calculator fill each result in ascending line number order.
 * Finally it takes the sheet total from the last line that produced a value or a formula result.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class ResourceCalculationSheetCalculator : IResourceCalculationSheetCalculator
    {
        private readonly IResourceCalculationSheetLineCalculator _lineCalculator;
        private readonly IFormulaFactory<ResourceCalculationSheetLineCalculationContext> _formulaFactory;
        private readonly Func<IResourceCalculationSheetLineCalculationResult> _lineResultFactory;

        public ResourceCalculationSheetCalculator(IResourceCalculationSheetLineCalculator lineCalculator, IFormulaFactory<ResourceCalculationSheetLineCalculationContext> formulaFactory, Func<IResourceCalculationSheetLineCalculationResult> lineResultFactory)
        {
            _lineCalculator = lineCalculator;
            _formulaFactory = formulaFactory;
            _lineResultFactory = lineResultFactory;
        }

        public void Calculate(IResourceCalculationSheetCalculationContext context, IResourceCalculationSheet calculationSheet, IResourceCalculationSheetCalculationResult calculationSheetResult)
        {
            // Results from any earlier run are discarded, so the list always matches the sheet's
            // current lines.
            calculationSheetResult.LineResults.Clear();
            calculationSheetResult.LineResults.AddRange(calculationSheet.Lines.Select(l =>
            {
                var lineResult = _lineResultFactory();
                lineResult.Id = l.Id;
                lineResult.LineNumber = l.LineNumber;
                lineResult.CompiledFormula = _formulaFactory.Create(l.Formula, false);
                return lineResult;
            }));

            // ToDictionary throws on duplicate Ids, so line Ids must be unique within a sheet.
            var lines = calculationSheet.Lines.ToDictionary(k => k.Id);

            // Lines are calculated by ascending LineNumber whatever their order in the sheet; the
            // Id lookup pairs each result with its source line.
            foreach (var lineResult in calculationSheetResult.LineResults.OrderBy(l => l.LineNumber))
            {
                if (lines.TryGetValue(lineResult.Id, out var line))
                {
                    _lineCalculator.Calculate(context, line, lineResult);
                }
            }
            calculationSheetResult.Total = calculationSheetResult.LineResults.OrderBy(l => l.LineNumber).LastOrDefault(l => l.Value.HasValue || l.FormulaResult.HasValue)?.Total ?? 0.0m;
        }
    }
}
