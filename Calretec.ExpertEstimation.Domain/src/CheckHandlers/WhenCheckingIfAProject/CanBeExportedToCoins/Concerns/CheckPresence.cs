/*
 * Flags candidates whose value is null, empty or only whitespace, using the shared validator in
 * the base class.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns
{
    [UsedImplicitly]
    public class CheckPresence<TCandidate> : CheckStringValidationBase<TCandidate>
    {
        private const string ErrorTemplate = "{0} should have a value ({1})";

        /// <summary>
        /// Uses the default message, for example "Resource Unit should have a value (A, B)".
        /// </summary>
        public static bool IsValid(string field, IEnumerable<TCandidate> candidates, Func<TCandidate, string> identifierSelector, Func<TCandidate, string> valueSelector, out string error)
        {
            return IsValid(field, candidates, identifierSelector, valueSelector, candidate => candidate.IsNullOrWhiteSpace(), ErrorTemplate, out error);
        }

        /// <summary>
        /// Applies the same test, but the caller supplies the template. The template takes the
        /// field at {0} and the list of failing identifiers at {1}.
        /// </summary>
        public static bool IsValid(string field, IEnumerable<TCandidate> candidates, Func<TCandidate, string> identifierSelector, Func<TCandidate, string> valueSelector, string errorTemplate, out string error)
        {
            return IsValid(field, candidates, identifierSelector, valueSelector, candidate => candidate.IsNullOrWhiteSpace(), errorTemplate, out error);
        }
    }
}
