/*
 * Exception raised when a quoter being added has a Guid that is already used by another quoter.
 * The conflicting id fills {0} between quotes.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoterIdConflictException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Could not add the quoter as a quoter with the Id '{0}' already exists.";
        public QuotationComparisonQuoterIdConflictException(Guid quoterId)
            : base(MessageTemplate.FormatWith(quoterId))
        { }
    }
}
