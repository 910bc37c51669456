/*
 * Exception for quotation comparison names already in use. Each params name is single-quoted and
 * joined with commas and no spaces, so ("A", "B") gives "(Conflicts: 'A','B')"; with no names the
 * list is empty.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonNameConflictException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageFormat = "Cannot add Quotation Comparison(s) as the name(s) is/are already in use. (Conflicts: {0})";
        public QuotationComparisonNameConflictException(params string[] conflictingQuotationComparisonNames)
            : base(MessageFormat.FormatWith(string.Join(",", conflictingQuotationComparisonNames.Select(name => $"'{name}'")))) { }
    }
}
