/*
 * Builds one result per takeoff line and evaluates the lines in ascending LineNumber order through
 * the line calculator. It then sets the takeoff total to the sum of the line totals. Each result
 * takes the line's Id, number, unit and compiled formula, and holds the attribute values re-keyed
 * from attribute Id to attribute name.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class TakeOffCalculator : ITakeOffCalculator
    {
        private readonly ITakeOffLineCalculator _takeOffLineCalculator;
        private readonly IFormulaFactory<TakeOffLineCalculationContext> _formulaFactory;
        private readonly Func<ITakeOffLineCalculationResult> _takeOffLineResultFactory;

        public TakeOffCalculator(ITakeOffLineCalculator takeOffLineCalculator, IFormulaFactory<TakeOffLineCalculationContext> formulaFactory, Func<ITakeOffLineCalculationResult> takeOffLineResultFactory)
        {
            _takeOffLineCalculator = takeOffLineCalculator;
            _formulaFactory = formulaFactory;
            _takeOffLineResultFactory = takeOffLineResultFactory;
        }

        public void Calculate(ITakeOffCalculationContext takeOffContext, ITakeOff takeOff, ITakeOffCalculationResult takeOffResult, System.Collections.Generic.IDictionary<Guid, string> attributeNameLookups)
        {
            // The results are cleared first, so a repeated calculation replaces the old lines
            // instead of adding to them.
            takeOffResult.LineResults.Clear();
            takeOffResult.LineResults.AddRange(takeOff.Lines.Select(l =>
            {
                var result = _takeOffLineResultFactory();
                result.Id = l.Id;
                result.LineNumber = l.LineNumber;
                // Each attribute Id must exist in attributeNameLookups, or the indexer throws. Two
                // attributes that map to the same name make ToDictionary throw.
                result.AttributeValues = l.AttributeValues.ToDictionary(k => attributeNameLookups[k.Key], v => v.Value);
                result.CompiledFormula = _formulaFactory.Create(l.Formula, false);
                result.Unit = l.Unit;
                return result;
            }));

            // Maps each result back to its source line, and throws if two lines share an Id.
            var lineLookup = takeOff.Lines.ToDictionary(k => k.Id);

            // Lines with lower numbers are evaluated first, so a formula that refers to other
            // lines by number sees them already calculated.
            foreach (var line in takeOffResult.LineResults.OrderBy(l => l.LineNumber))
            {
                _takeOffLineCalculator.Calculate(takeOffContext, lineLookup[line.Id], line);
            }

            // A line left with a null Total, for example after a formula error, counts as 0.
            takeOffResult.Total = takeOffResult.LineResults.Sum(lr => lr.Total ?? 0);
        }
    }
}
