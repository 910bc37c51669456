/*
 * Pairs a validity flag with the results behind it. When invalid, ToString gives the first
 * result's error message, or the generic failure text when there are no results. The constructor
 * does not check that the flag agrees with the results.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Calretec.ExpertEstimation.Validation
{
    public class ExpertEstimationValidationResult
    {
        private const string FailedMessage = "Object is not valid.";
        private const string ValidMessage = "Object is valid.";

        public ExpertEstimationValidationResult(ValidationResult[] results, bool isValid)
        {
            IsValid = isValid;
            Results = results;
        }

        public bool IsValid { get; }
        public ValidationResult[] Results { get; }

        public override string ToString()
        {
            return IsValid
                ? ValidMessage
                : Results.Any()
                    ? Results.ElementAt(0).ErrorMessage
                    : FailedMessage;
        }
    }
}
