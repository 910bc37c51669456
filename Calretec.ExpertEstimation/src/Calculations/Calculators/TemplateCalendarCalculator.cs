/*
 * Builds one result per template calendar line and calculates the lines in LineNumber order, then
 * rolls them up into calendar totals. The totals cover hours, equivalent ordinary hours, ordinary
 * hours, working days and weeks, and the length of the cycle. Ordinary hours are the values whose
 * classification Id maps to the name "Ordinary" in classificationNameLookups.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class TemplateCalendarCalculator : ITemplateCalendarCalculator
    {
        private readonly ITemplateCalendarLineCalculator _templateCalendarLineCalculator;
        private readonly Func<ITemplateCalendarLineCalculationResult> _templateCalendarLineResultFactory;

        public TemplateCalendarCalculator(ITemplateCalendarLineCalculator templateCalendarLineCalculator, Func<ITemplateCalendarLineCalculationResult> templateCalendarLineResultFactory)
        {
            _templateCalendarLineCalculator = templateCalendarLineCalculator;
            _templateCalendarLineResultFactory = templateCalendarLineResultFactory;
        }

        public void Calculate(ITemplateCalendarCalculationContext templateCalendarContext, ITemplateCalendar templateCalendar, ITemplateCalendarCalculationResult templateCalendarResult, System.Collections.Generic.IDictionary<Guid, string> classificationNameLookups)
        {
            // The results are cleared first, so a recalculation replaces the old lines instead of
            // adding to them.
            templateCalendarResult.LineResults.Clear();
            templateCalendarResult.LineResults.AddRange(templateCalendar.Lines.Select(l =>
            {
                var result = _templateCalendarLineResultFactory();
                result.Id = l.Id;
                result.LineNumber = l.LineNumber;
                result.PenaltyRateClassificationValues = l.PenaltyRateClassificationValues;
                return result;
            }));

            // Maps each result back to its source line, and throws if two lines share an Id.
            var lineLookup = templateCalendar.Lines.ToDictionary(k => k.Id);

            foreach (var line in templateCalendarResult.LineResults.OrderBy(l => l.LineNumber))
            {
                _templateCalendarLineCalculator.Calculate(templateCalendarContext, lineLookup[line.Id], line);
            }

            templateCalendarResult.Total = templateCalendarResult.LineResults.Sum(lr => lr.Total);
            templateCalendarResult.TotalEquivalentOrdinaryHours = templateCalendarResult.LineResults.Sum(lr => lr.EquivalentOrdinaryHours);
            // The name match is exact and case-sensitive. If several Ids carry that name, the
            // first one enumerated is used.
            var ordinaryClassificationId = classificationNameLookups.FirstOrDefault(x => x.Value == "Ordinary").Key;
            templateCalendarResult.TotalOrdinaryHours = templateCalendarResult.LineResults.Sum(templateCalendarLineCalculationResult => templateCalendarLineCalculationResult.PenaltyRateClassificationValues.Where(v => v.Key == ordinaryClassificationId).Sum(source => source.Value));
            // Only lines whose total hours are above zero count; for example, a 14-line calendar
            // with 10 such lines gives 10 working days.
            templateCalendarResult.WorkingDays = templateCalendarResult.LineResults.Count(lr => lr.Total > 0);
            templateCalendarResult.WorkingWeeks = templateCalendarResult.WorkingDays / 7;
            // The cycle length comes from the highest line number, not from the number of lines,
            // so gaps in the numbering still count as days.
            templateCalendarResult.CycleDays = templateCalendarResult.LineResults.Max(lr => lr.LineNumber);
            // The cast comes before the division so the fraction is kept; for example, a highest
            // line of 10 gives about 1.43 weeks, while 14 gives 2.
            templateCalendarResult.CycleWeeks = (decimal)templateCalendarResult.LineResults.Max(lr => lr.LineNumber) / 7;
        }
    }
}
