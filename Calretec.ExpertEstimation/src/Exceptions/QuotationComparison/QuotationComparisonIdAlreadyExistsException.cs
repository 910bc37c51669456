/*
 * Exception thrown when a new quotation comparison reuses an existing comparison's Guid. The
 * conflicting id fills {0} of the message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonIdAlreadyExistsException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageFormat = "Error adding new Quotation Comparison, Quotation Comparison with Id {0} exists";
        public QuotationComparisonIdAlreadyExistsException(Guid conflictingId) : base(MessageFormat.FormatWith(conflictingId)) { }
    }
}
