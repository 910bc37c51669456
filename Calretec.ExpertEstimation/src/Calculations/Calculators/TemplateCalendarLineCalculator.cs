/*
 * Sums a template calendar line's classified hours into Total, and weights each classification's
 * hours by its factor from the context to get EquivalentOrdinaryHours. Failures are logged and
 * added to the project messages instead of being thrown.
 */
using System;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

using Serilog;

using Calretec.ExpertEstimation.ProjectMessageTypes.TemplateCalendar;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class TemplateCalendarLineCalculator : ITemplateCalendarLineCalculator
    {
        public void Calculate(ITemplateCalendarCalculationContext templateCalendarContext, ITemplateCalendarLine line, ITemplateCalendarLineCalculationResult lineResult)
        {
            try
            {
                // Both fields are accumulated with +=, so they are zeroed first to keep a repeated
                // calculation from adding onto earlier values.
                ResetResult(lineResult);

                foreach (var item in lineResult.PenaltyRateClassificationValues)
                {
                    var value = item.Value;
                    lineResult.Total += value;
                    // A classification with no factor in the lookup throws here. The totals then
                    // keep the sums from the entries processed before it.
                    decimal lookupRate = templateCalendarContext.ClassificationFactorLookups[item.Key];
                    // For example, 8 hours with a factor of 1.5 adds 12 equivalent ordinary hours.
                    lineResult.EquivalentOrdinaryHours += value * lookupRate;
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[TemplateCalendarLineCalculator][Calculate] error when calculating line {lineNumber} parent code {parentCode}", line.LineNumber, templateCalendarContext.ParentCode);
                templateCalendarContext.ProjectMessages
                    .Add(new TemplateCalendarLineExceptionProjectMessage(ex, templateCalendarContext.ContextId,
                        templateCalendarContext.ParentCode, lineResult.LineNumber, lineResult.Id));
            }
        }

        private void ResetResult(ITemplateCalendarLineCalculationResult lineResult)
        {
            lineResult.Total = decimal.Zero;
            lineResult.EquivalentOrdinaryHours = decimal.Zero;
        }
    }
}
