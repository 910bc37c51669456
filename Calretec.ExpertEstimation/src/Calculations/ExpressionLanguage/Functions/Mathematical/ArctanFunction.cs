using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    /// <summary>
    /// Returns the angle whose tan is the specified number
    /// </summary>
    [FunctionAlias(Alias)]
    public static class ArctanFunction
    {
        private const string Alias = "Atan";

        /// <summary>
        /// Returns the angle whose tan is the specified number.
        /// </summary>
        /// <param name="angle">The angle to tan</param>
        /// <param name="outputType">The desired output. ("Degrees" or "Radians")</param>
        /// <returns>The trigonometric function applied to the value</returns>
        [Description("Returns the arc tangent of a specified value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The angle to find the arc tan of")] decimal? angle, [Description("The desired output. (\"Degrees\" or \"Radians\")")] StringConstantReference outputType)
        {
            // Math.Atan accepts any finite input, so the check below rejects no value.
            return TrigonometricFunctions.ExecuteFunction(angle, ValidateInput, (double x) => Math.Atan(x), outputType);
        }

        private static void ValidateInput(decimal angle)
        {
            // Arc tangent is finite for every value, e.g. 90 or 270, so every value is passed to
            // Math.Atan.
        }
    }
}
