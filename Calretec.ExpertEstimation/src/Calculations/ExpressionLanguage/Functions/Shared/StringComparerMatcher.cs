/*
 * Matches only a candidate equal to the whole pattern, using current-culture comparison with or
 * without case, and counts the hits. It never reports wildcard or calvetro matches, so
 * WildcardMatch skips its warning step for it.
 */
using System;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared
{
    public sealed class StringComparerMatcher : IMatcher
    {
        private readonly StringComparison _comparer;
        private readonly string _pattern;
        private int _matches;

        public StringComparerMatcher(string pattern, bool caseSensitive)
        {
            _comparer = GetStringComparer(caseSensitive);
            _pattern = pattern;
            CaseSensitive = caseSensitive;
        }

        public bool IsMatch(string candidate)
        {
            var isMatch = string.Equals(candidate, _pattern, _comparer);

            if (isMatch)
            {
                _matches++;
            }

            return isMatch;
        }

        public bool HasCalvetroAndWildCardMatches => false;

        public string CalvetroMatch => string.Empty;

        public int Matches => _matches;

        public int WildcardMatches => 0;

        public bool CaseSensitive { get; }

        /// <summary>
        /// Shared with ProjectMessageWildcardRegexMatcher so both decide exact equality the same
        /// way.
        /// </summary>
        public static StringComparison GetStringComparer(bool caseSensitive) => caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
    }
}
