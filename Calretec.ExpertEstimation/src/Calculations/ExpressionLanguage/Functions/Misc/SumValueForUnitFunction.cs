/*
 * Sums an attribute across referenced take-off lines, keeping only lines whose unit matches a name
 * that may contain a * wildcard. SummationHelper picks the lines for the unit, and BaseSumValue
 * does the totalling, which is the same summing step SumValue uses with its own line selection.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    using System.ComponentModel;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
    using Calretec.ExpertEstimation.Interfaces;

    public static class SumValueForUnitFunction
    {
        [Description("Sums the values of a specified Attribute Name on the specified lines that have a specified unit.")]
        [FunctionAvailableInTakeOff]
        public static decimal? Function(
            TakeOffLineCalculationContext context,
            [Description("The lines to sum")] LineReference[] references,
            [Description("The name of the Attribute Name to sum, in double inverted commas")] StringConstantReference attributeName,
            [Description("The name of the Unit to filter(with or without a wildcard of *), in double inverted commas")] StringConstantReference unitName)
        {
            // The unit is required, so a null reference fails before any lines are looked up.
            if (unitName == null)
            {
                throw new CalculationException("The specified unit cannot be null.");
            }

            // Only the unit reference's string constant is passed, together with the context and
            // the line references.
            var relevantLines = SummationHelper.GetTakeOffLinesForUnit(context, references, unitName.StringConstant);

            return BaseSumValue.CalculateSum(context, references, relevantLines, attributeName);
        }
    }
}
