/*
 * Validates a name and value from a cost estimate formula and stores them as a local variable on
 * the estimate context. The variable is tagged with the defining line's description and number.
 * The checks run in a fixed order: null arguments first, then reserved or line-referencing names,
 * then disallowed characters. Only after every check passes does the code set the line's
 * calculated quantity, find the line in ParentContext.Lines, register the variable and log an
 * action.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    [FunctionAlias("def")]
    public static class DefineFunction
    {
        [Description("Creates a local define that represents a value specified in the formula’s arguments. Local defines are only available for use within the Cost Estimate in which they are defined. Local defines must be created above the lines in which they are to be used but can be re-defined at any point. This changes the value of the Local define from the next line below the re-definition to the next re-define.")]
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInCostEstimate]
        [Attributes.DefineFunction]
        public static void Function(CostEstimateLineCalculationContext context,
            [Description("The name of the local define")] string name,
            [Description("The value of the define")] decimal? value)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            // A null value is rejected rather than stored. Zero and negative values pass.
            if (!value.HasValue) throw new ArgumentNullException(nameof(value));

            // Reserved names are compared ignoring case under the invariant culture, so a name
            // differing from a reserved one only in letter case is still refused. Names matching
            // the line-referencing pattern are refused as well.
            if (context.ReservedVariables.Contains(name, StringComparer.InvariantCultureIgnoreCase) ||
                CommonConstants.LineReferencingVariableRegex.IsMatch(name))
                throw new EvaluationException("The define #{0} is built in and cannot be defined".FormatWith(name));

            // This check runs only after the reserved-name check has passed.
            if (CommonConstants.InvalidVariableRegex.IsMatch(name))
                throw new
                    EvaluationException("The define name '{0}' ".FormatWith(name) +
                                        "cannot contain the characters #, [ or ]");


            // The defined value also becomes this line's calculated quantity. Because this
            // assignment happens before the line lookup, it is already made if the lookup below
            // throws.
            context.CalculatedQuantity = value;
            if (!context.ParentContext.Lines.TryGetValue(context.LineNumber,
                out var lineContext)) throw new Exceptions.ExpertEstimationException($"Cost Estimate line with Line Number {context.LineNumber} was not found.");

            // The variable records the line's description and number alongside its value.
            context.ParentContext.Variables.SetLocalContextVariable(name, 
                value.Value, lineContext.Description, lineContext.LineNumber
                );

            // The logged text shows the name with a leading # and the value.
            context.Actions.Add("Defined #{0} as {1}".FormatWith(name, value));
        }
    }
}
