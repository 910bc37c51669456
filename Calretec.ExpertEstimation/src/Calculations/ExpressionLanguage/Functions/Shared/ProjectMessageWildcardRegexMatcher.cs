/*
 * Wraps another matcher and sorts its successful matches into two kinds. A candidate equal to the
 * pattern text itself is recorded in CalvetroMatch, and every other hit is counted in
 * WildcardMatches, while Matches counts both. The counters only grow over the instance's life.
 * WildcardMatch.RaiseProjectMessageIfRequired reads HasCalvetroAndWildCardMatches after matching
 * to decide on a warning.
 */
using Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate;
using System;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared
{
    public sealed class ProjectMessageWildcardRegexMatcher : IMatcher
    {
        private readonly string _pattern;
        private readonly StringComparison _stringComparer;
        private readonly IMatcher _matcher;
        private int _wildcardMatches;
        private int _matches;
        private bool _calvetroMatch;

        public string CalvetroMatch { get; private set; } = string.Empty;

        public ProjectMessageWildcardRegexMatcher(IMatcher matcher, string pattern, bool caseSensitive)
        {
            _matcher = matcher;
            _pattern = pattern;
            // The equality check uses the same culture comparison as StringComparerMatcher, while
            // the wrapped matcher alone decides whether a candidate matches at all.
            _stringComparer = StringComparerMatcher.GetStringComparer(caseSensitive);
            CaseSensitive = caseSensitive;
        }

        public bool IsMatch(string candidate)
        {
            var isMatch = _matcher.IsMatch(candidate);

            // Every successful match is counted in Matches; an calvetro one sets CalvetroMatch and is
            // not counted as a wildcard match.
            if (isMatch)
            {
                _matches++;

                // Example: for pattern "Tag*", the candidate "Tag*" equals the pattern and becomes
                // the calvetro match, while "TagA" counts as a wildcard match; together they make
                // HasCalvetroAndWildCardMatches true.
                if (IsCalvetroMatch(candidate, _pattern))
                {
                    _calvetroMatch = true;
                    // Only the most recent calvetro match is kept, so later calvetro matches overwrite
                    // earlier ones.
                    CalvetroMatch = candidate;
                    return isMatch;
                }

                _wildcardMatches++;
            }

            return isMatch;
        }

        public bool HasCalvetroAndWildCardMatches => _calvetroMatch && _wildcardMatches > 0;

        public int Matches => _matches;

        public int WildcardMatches => _wildcardMatches;

        public bool CaseSensitive { get; }

        /// <summary>
        /// Wraps a WildcardRegexMatcher built from the same pattern and case setting.
        /// </summary>
        public static IMatcher Create(string pattern, bool caseSensitive) => new ProjectMessageWildcardRegexMatcher(
            new WildcardRegexMatcher(pattern, caseSensitive), pattern, caseSensitive);

        private bool IsCalvetroMatch(string candidate, string pattern) => string.Equals(candidate, pattern, _stringComparer);
    }
}
