/*
 * Sums either the line totals or one named attribute over a given set of take-off line results.
 * References ending past the current line are rejected first. Otherwise the name is resolved
 * against the whole take-off to find the key's real spelling. Lines that lack that key, or hold
 * null for it, add zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Properties;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    public static class BaseSumValue
    {
        public static decimal? CalculateSum(TakeOffLineCalculationContext context, LineReference[] references, IEnumerable<ITakeOffLineCalculationResult> linesToInclude, StringConstantReference attributeName)
        {
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.SumAttributeFunctionInvalidLineReference);
            }

            var allLines = linesToInclude.ToArray();

            if (AttributeNamesAreEqual(attributeName.StringConstant, "Total"))
            {
                return allLines.Sum(l => l.Total.GetValueOrDefault());
            }

            // Existence is checked over all take-off lines, so an attribute that none of the
            // included lines carry sums to zero instead of throwing.
            if (!DoesAttributeExist(context.ParentContext.AllLines, attributeName, out string realAttributeNameForKey))
            {
                throw new CalculationException($@"The attribute ""{attributeName.StringConstant}"" does not exist in this Take Off");
            }

            return allLines.Sum(l => l.AttributeValues.TryGetValue(realAttributeNameForKey, out var value) && value.HasValue ? value : decimal.Zero);
        }

        private static bool AttributeNamesAreEqual(string firstName, string secondName) => string.Equals(firstName, secondName, StringComparison.CurrentCultureIgnoreCase);

        private static bool DoesAttributeExist(IEnumerable<ITakeOffLineCalculationResult> lineCalculationResults, StringConstantReference attributeName, out string realAttributeName)
        {
            foreach (var lurlr in lineCalculationResults)
            {
                if (lurlr?.AttributeValues == null || lurlr.AttributeValues.Count == 0)
                {
                    continue;
                }

                // The first line with a key equal to the name, ignoring case, fixes the spelling
                // used for the exact dictionary lookups in the sum.
                realAttributeName = lurlr.AttributeValues.Keys.SingleOrDefault(key => AttributeNamesAreEqual(key, attributeName.StringConstant));

                if (realAttributeName != null)
                {
                    return true;
                }
            }

            realAttributeName = null;
            return false;
        }
    }
}
