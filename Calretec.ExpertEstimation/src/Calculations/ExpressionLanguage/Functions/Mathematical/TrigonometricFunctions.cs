/*
 * Shared helper that runs a caller-supplied double function on a nullable decimal and reports the
 * result in degrees or radians. The caller passes a validation delegate, the function and a
 * StringConstantReference naming the output unit. The helper checks these in a fixed order, runs
 * the validation, looks up the lower-cased unit name among the accepted spellings, then evaluates
 * and optionally converts. Its only state is the read-only spelling table.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class TrigonometricFunctions
    {
        /// <summary>
        /// All keys are lower case because the lookup lower-cases the requested unit first, so
        /// "Degrees" or "R" also match. An empty string is listed as a key mapping to degrees.
        /// </summary>
        private static readonly Dictionary<string, string> _allowedOutputResults = new Dictionary<string, string>
        {
            {"", _degrees},
            {"degree", _degrees},
            {"degrees", _degrees},
            {"d", _degrees},
            {"radian", _radians},
            {"radians", _radians},
            {"r", _radians}
        };

        private const string _degrees = "degrees";
        private const string _radians = "radians";

        public static decimal? ExecuteFunction(decimal? value, Action<decimal> inputErrorCheck,
            Func<double, double> performMathematicalFunction, StringConstantReference outputType)
        {
            if (!value.HasValue)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (inputErrorCheck == null)
            {
                throw new ExpertEstimationException("No validation step was provided for the input value.");
            }

            // The validation delegate runs before outputType is checked, so an invalid input value
            // reports its own error ahead of a bad unit name.
            inputErrorCheck.Invoke(value.Value);

            if (outputType == null)
            {
                throw new ArgumentNullException(nameof(outputType));
            }

            var output = outputType.StringConstant.ToLower();
            if (!_allowedOutputResults.ContainsKey(output))
            {
                throw new ArgumentException($"Output type: {output} is not valid. Only Degrees or Radians are allowed");
            }

            var functionType = _allowedOutputResults[output];

            // The input is cast to double and handed to the delegate unchanged, with no ToRadians
            // step on the way in.
            var functionResult = (decimal) performMathematicalFunction((double) value);

            // The unit setting affects only the result. With degrees, the computed value goes
            // through ToDegrees; with radians, it is returned as the delegate produced it.
            return functionType == _degrees
                ? functionResult.ToDegrees()
                : functionResult;
        }
    }
}
