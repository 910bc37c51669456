using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    /// <summary>
    /// Returns the angle whose cosine is the specified number
    /// </summary>
    [FunctionAlias(Alias)]
    public static class ArccosFunction
    {
        private const string Alias = "Acos";

        /// <summary>
        /// Returns the angle whose cosine is the specified number.
        /// </summary>
        /// <param name="value">The value to cos</param>
        /// <param name="outputType">The desired output. ("Degrees" or "Radians")</param>
        /// <returns>The trigonometric function applied to the value</returns>
        [Description("Returns the arc cosine of a specified value")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the arc cosine of")] decimal? value, [Description("The desired output. (\"Degrees\" or \"Radians\")")] StringConstantReference outputType)
        {
            // The decimal input is validated first, then converted to double for Math.Acos; the
            // result is returned in the unit named by outputType.
            return TrigonometricFunctions.ExecuteFunction(value, ValidateInput, (double x) => Math.Acos(x), outputType);
        }

        private static void ValidateInput(decimal inputValue)
        {
            // Arc cosine is only defined on [-1, 1]; Math.Acos would return NaN outside it, which
            // a decimal cannot represent.
            if (inputValue < -1 || inputValue > 1)
            {
                throw new ArgumentOutOfRangeException("Input value must be between -1 and 1");
            }
        }
    }
}
