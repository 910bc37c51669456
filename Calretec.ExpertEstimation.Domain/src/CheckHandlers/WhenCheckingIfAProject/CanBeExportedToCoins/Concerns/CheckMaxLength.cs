/*
 * Flags candidates whose value is longer than a limit. It builds its message template around the
 * limit and passes the rest to the shared validator in the base class.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns
{
    [UsedImplicitly]
    public class CheckMaxLength<TCandidate> : CheckStringValidationBase<TCandidate>
    {
        public static bool IsValid(string field, int maxLength, IEnumerable<TCandidate> candidates, Func<TCandidate, string> identifierSelector, Func<TCandidate, string> valueSelector, out string error)
        {
            var template = $"{{0}} should not exceed {maxLength} characters ({{1}})";
            return IsValid(field, candidates, identifierSelector, valueSelector, candidate => ExceedsMaxLength(maxLength, candidate), template, out error);
        }

        /// <summary>
        /// Receives the trimmed value, which is never null. A blank value never exceeds the limit,
        /// so blank values are left to the presence check.
        /// </summary>
        private static bool ExceedsMaxLength(int maxLength, string candidate)
        {
            return candidate.IsNotNullOrWhiteSpace() && candidate.Length > maxLength;
        }
    }
}
