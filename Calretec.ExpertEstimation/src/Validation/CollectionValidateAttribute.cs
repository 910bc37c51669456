/*
 * Validates a collection property by validating each element on its own and reporting all element
 * errors as one result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Validation
{
    /// <summary>
    /// This will validate each valued object in the array/list against their own
    /// validation decoration.  Any errors in each will be concatenated together and
    /// reported significantly
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CollectionValidateAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Null, and anything that is not IEnumerable<object>, passes unchecked. That includes
            // a List<int>, because covariance excludes value types.
            if (!(value is IEnumerable<object> collection))
            {
                return ValidationResult.Success;
            }

            var results = new List<ValidationResult>();
            foreach (var item in collection)
            {
                // Only failing elements contribute, and all of their results are kept, so one
                // element can report several errors.
                var result = item.ValidateAndRetrieveResults();
                if (!result.IsValid)
                {
                    results.AddRange(result.Results);
                }
            }

            // The messages are joined with newline separators by JoinGrammatically and passed to
            // LimitWithElipsis(200), so the caller receives a single message.
            return
                results.Count == 0
                    ? ValidationResult.Success
                    : new ValidationResult(
                        results
                            .Select(item => item.ErrorMessage)
                            .JoinGrammatically(Environment.NewLine, Environment.NewLine)
                            .LimitWithElipsis(200)
                    );
        }
    }
}
