/*
 * Exception thrown when a new quotation comparison calculated result reuses an existing Guid. The
 * conflicting id fills {0} of the fixed message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResultIdAlreadyExistsException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageFormat = "Error adding new Quotation Comparison Calculated Result, Quotation Comparison with Id {0} exists";
        public QuotationComparisonResultIdAlreadyExistsException(Guid conflictingId) : base(MessageFormat.FormatWith(conflictingId)) { }
    }
}
