/*
 * Exception raised when a quoter being added has a name that is already used by another quoter.
 * The name fills {0} between single quotes.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoterNameConflictException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Could not add the quoter as a quoter with the name '{0}' already exists.";
        public QuotationComparisonQuoterNameConflictException(string quoterName)
            : base(MessageTemplate.FormatWith(quoterName))
        { }
    }
}
