/*
 * Matches candidates against a pattern in which '*' stands for any run of characters, anchored to
 * the whole string, and counts the matches; every match is also reported as a wildcard match.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared
{
    public sealed class WildcardRegexMatcher : IMatcher
    {
        private readonly Regex _regex;
        private int _matches;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "S3252:\"static\" members should be referenced through their type", 
            Justification = "Base class Regex is in System.Text.RegularExpressions namespace")]
        public WildcardRegexMatcher(string pattern, bool caseSensitive)
        {
            // Literal parts are escaped and rejoined with ".*", so "Page *" becomes ^Page\ .*$,
            // which matches "Page 1" or "Page " but not "My Page 1".
            var parts = pattern.Split('*').Select(Regex.Escape);
            var strPattern = string.Join(".*", parts);
            var options = caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase;
            _regex = new Regex($"^{strPattern}$", options);
            CaseSensitive = caseSensitive;
        }

        public bool IsMatch(string candidate)
        {
            // A null candidate makes Regex.IsMatch throw ArgumentNullException.
            var isMatch = _regex.IsMatch(candidate);

            if (isMatch)
            {
                _matches++;
            }

            return isMatch;
        }

        public bool HasCalvetroAndWildCardMatches => false;

        public string CalvetroMatch => string.Empty;

        public int Matches => _matches;

        /// <summary>
        /// Equals Matches, so a candidate identical to the pattern text also counts here.
        /// </summary>
        public int WildcardMatches => _matches;

        public bool CaseSensitive { get; }
    }
}
