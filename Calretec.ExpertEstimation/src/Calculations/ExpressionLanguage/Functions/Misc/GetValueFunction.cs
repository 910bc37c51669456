/*
 * Reads one value from an earlier take-off line: either that line's Total or one of its attribute
 * values. Attribute names are matched ignoring case under the current culture. The reference must
 * name a single line strictly above the current one that exists in ParentContext.AllLines; any
 * other reference throws a CalculationException before a value is read.
 */
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Properties;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    public static class GetValueFunction
    {
        [Description(
            "Returns the value of a specified Attribute Name on a given line"
            )]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(TakeOffLineCalculationContext lineContext,
            [Description("The line number for the Attribute Name")]
            LineReference lineNumber,
            [Description(
                "The name of the Attribute Name from which to return the value, in double inverted commas")]
            StringConstantReference attributeName)
        {
            if (lineNumber.Start >= lineContext.LineNumber)
                throw new CalculationException(Resources.GetAttributeFunctionInvalidLineReference);

            // A range such as 2 to 4 has End different from Start and is refused here.
            if (lineNumber.End != lineNumber.Start)
                throw new CalculationException(
                    "A line range is not valid in this context. A single line must be referenced. Use SumValue to reference multiple line values."
                );
            // If several lines share the number, FirstOrDefault takes the first.
            var referencedLine =
                lineContext.ParentContext.AllLines.FirstOrDefault(l => l.LineNumber == lineNumber.Start);
            if (referencedLine is null)
                throw new CalculationException(
                    "The specified line number does not exist"
                    );

            // Total is tested before the attributes, so an attribute named Total in any letter
            // case is never read.
            if (string.Equals(attributeName.StringConstant, "Total",
                System.StringComparison.CurrentCultureIgnoreCase))
                return referencedLine.Total;

            // This existence check gives a readable error before Single runs below.
            if (!referencedLine.AttributeValues
                .Any(a => string.Equals(a.Key, attributeName.StringConstant,
                        System.StringComparison.CurrentCultureIgnoreCase)))
            {
                throw new CalculationException(
                    $"The attribute \"{attributeName.StringConstant}\" does not exist in this Take Off"
                );
            }

            // Single needs exactly one key to match ignoring case; keys that differ only in case
            // would make it throw. A null attribute value returns 0.
            return referencedLine.AttributeValues.Single(a => string.Equals(a.Key, 
                attributeName.StringConstant, System.StringComparison.CurrentCultureIgnoreCase)).Value.GetValueOrDefault();
        }
    }
}
