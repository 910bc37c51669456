/*
 * Computes one takeoff line's Total. It first runs the line's formula through the context's
 * executor. A formula error leaves Total null, stores the error details on the result and adds the
 * error to the project messages. Otherwise the Total is multiplied by every attribute value, with
 * null values treated as 1. Any exception is logged at debug level and reported as a project
 * message instead of being thrown.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Interfaces;

using Serilog;

using Calretec.ExpertEstimation.ProjectMessageTypes.TakeOff;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class TakeOffLineCalculator : ITakeOffLineCalculator
    {
        public void Calculate(ITakeOffCalculationContext takeOffContext, ITakeOffLine line, ITakeOffLineCalculationResult lineResult)
        {
            try
            {
                ResetResult(lineResult);

                var formulaError = takeOffContext.LineFormulaExecutor.Execute(takeOffContext, lineResult);
                if (formulaError != null)
                {
                    // default here is null, so a failed formula contributes nothing to the takeoff
                    // total.
                    lineResult.Total = default;
                    lineResult.FormulaError = formulaError.Details;
                    takeOffContext.ProjectMessages.Add(formulaError);
                    return;
                }

                // A line with no formula result but at least one attribute value starts from 1.
                // For example, attributes 3 and null then give a Total of 1 × 3 × 1 = 3.
                if (!lineResult.Total.HasValue && lineResult.AttributeValues.Any(attribute => attribute.Value.HasValue))
                {
                    lineResult.Total = decimal.One;
                }

                // All is true for an empty attribute set, so a line without attributes keeps its
                // formula result unchanged.
                if (!lineResult.Total.HasValue || lineResult.AttributeValues.All(attribute => attribute.Value == null))
                    return;

                // For example, a formula total of 2 with attributes 3 and 4 gives 24.
                foreach (var attributeValue in lineResult.AttributeValues.Select(attributeValue => attributeValue.Value))
                {
                    lineResult.Total *= attributeValue.GetValueOrDefault(decimal.One);
                }

            }
            catch (Exception ex)
            {
                // If the exception occurs partway through the multiplication, Total keeps the
                // value reached before the failure.
                Log.Debug(ex, "[TakeOffLineCalculator][Calculate] error when calculating line {lineNumber} for {formula}", line.LineNumber, line.Formula);
                takeOffContext.ProjectMessages
                    .Add(new TakeOffLineExceptionProjectMessage(
                        takeOffContext.ProjectMessageSource,
                        ex,
                        takeOffContext.ContextId,
                        "",
                        lineResult.LineNumber,
                        lineResult.Id));
            }
        }

        private void ResetResult(ITakeOffLineCalculationResult lineResult)
        {
            lineResult.Total = default;
        }
    }
}
