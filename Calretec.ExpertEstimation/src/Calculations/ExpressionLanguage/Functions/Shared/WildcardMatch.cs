/*
 * Chooses a matcher for a text pattern and posts a project message when a wildcard pattern proves
 * ambiguous. A pattern containing '*' gets a regex-based matcher; in the project-message variant
 * it is wrapped so that literal and wildcard hits are told apart. Any other pattern gets exact
 * comparison. Callers match first, then pass the same matcher to RaiseProjectMessageIfRequired.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared
{
    public static class WildcardMatch
    {
        public static IMatcher CreateCaseSensitiveMatcher(string pattern) => GetMatcher(pattern, true);

        public static IMatcher CreateCaseInsensitiveMatcher(string pattern) => GetMatcher(pattern, false);

        /// <summary>
        /// Example: "Page*" yields a WildcardRegexMatcher and "Page 1" a StringComparerMatcher; a
        /// null pattern throws at the '*' check.
        /// </summary>
        private static IMatcher GetMatcher(string pattern, bool caseSensitive) => pattern.Contains('*') ? new WildcardRegexMatcher(pattern, caseSensitive) : (IMatcher)new StringComparerMatcher(pattern, caseSensitive);

        public static IMatcher CreateCaseSensitiveProjectMessageMatcher(string pattern) => GetProjectMessageMatcher(pattern, true);

        public static IMatcher CreateCaseInsensitiveProjectMessageMatcher(string pattern) => GetProjectMessageMatcher(pattern, false);

        /// <summary>
        /// Only matchers from this factory pair with RaiseProjectMessageIfRequired; a plain
        /// WildcardRegexMatcher would be rejected there.
        /// </summary>
        private static IMatcher GetProjectMessageMatcher(string pattern, bool caseSensitive) => pattern.Contains('*') ? ProjectMessageWildcardRegexMatcher.Create(pattern, caseSensitive) : (IMatcher)new StringComparerMatcher(pattern, caseSensitive);

        public static void RaiseProjectMessageIfRequired(IMatcher matcher, string pattern, ICostEstimateLineCalculationContext context)
        {
            if (matcher == null)
            {
                throw new ArgumentNullException(nameof(matcher));
            }

            // An calvetro-text matcher cannot be ambiguous, so there is nothing to warn about.
            if (matcher is StringComparerMatcher)
            {
                return;
            }

            // Any other matcher type throws, because only the project-message matcher tracks calvetro
            // and wildcard hits separately.
            if (!(matcher is ProjectMessageWildcardRegexMatcher))
            {
                throw new ArgumentException($"{matcher.GetType()} is not supported. {nameof(ProjectMessageWildcardRegexMatcher)} is required.", nameof(matcher));
            }

            // The warning needs both a literal match of the pattern text and at least one other
            // wildcard hit.
            if (!matcher.HasCalvetroAndWildCardMatches)
            {
                return;
            }

            // The message records the line number and id, the literal matched text and how many
            // wildcard matches occurred, together with the parent context's source, view target,
            // context id and parent code.
            var warning = new CostEstimateLineFormulaWildcardWarningProjectMessage(
                context.ParentContext.ProjectMessageSource,
                context.ParentContext.ViewTarget,
                context.ParentContext.ContextId,
                context.ParentContext.ParentCode,
                context.LineNumber,
                context.Id,
                matcher.CalvetroMatch,
                matcher.WildcardMatches);

            context.ParentContext.AddProjectMessage(warning);
        }
    }
}
