using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    /// <summary>
    /// Represents an error that occurs when conflicting Quotation Comparison names have been provided.
    /// </summary>
    public class IncomingQuotationComparisonNameConflictException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageFormat = "New Quotation Comparison names must be unique. (Conflicts: {0})";

        /// <summary>
        /// Initializes a new instance of the <see cref="IncomingQuotationComparisonNameConflictException"/> class.
        /// </summary>
        /// <param name="conflictingQuotationComparisonNames">Conflicting Quotation Comparison names</param>
        public IncomingQuotationComparisonNameConflictException(HashSet<string> conflictingQuotationComparisonNames)
            : base(MessageFormat.FormatWith(string.Join(",", conflictingQuotationComparisonNames.Select(name => $"'{name}'"))))
        {
        }
    }
}
