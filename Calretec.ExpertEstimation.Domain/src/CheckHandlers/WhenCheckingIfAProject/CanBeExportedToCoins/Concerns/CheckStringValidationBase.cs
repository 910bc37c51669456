/*
 * Shared engine for the string checks. It applies a value selector and a test to each candidate,
 * and if any candidate fails, it builds one message that names the failing candidates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns
{
    public abstract class CheckStringValidationBase<TCandidate>
    {
        private const int SummaryCount = 5;

        protected static bool IsValid(string field, IEnumerable<TCandidate> candidates, Func<TCandidate, string> identifierSelector, Func<TCandidate, string> valueSelector, Func<string, bool> validator, string errorTemplate, out string error)
        {
            error = string.Empty;
            // Null values become empty and every value is trimmed before the test, so validators
            // never see null or surrounding spaces.
            var invalidCandidates = candidates.Where(candidate => validator(valueSelector(candidate)?.Trim() ?? string.Empty)).ToArray();

            if (invalidCandidates.IsNullOrEmpty())
            {
                return true;
            }

            // At most five identifiers are listed. With 8 failures, the summary is the first five
            // identifiers followed by " and 3 more".
            var summary = string.Join(", ", invalidCandidates.Take(SummaryCount).Select(identifierSelector));

            if (invalidCandidates.Length > SummaryCount)
            {
                summary += $" and {unchecked(invalidCandidates.Length - SummaryCount)} more";
            }

            error = errorTemplate.FormatWith(field, summary);

            return false;
        }
    }
}
