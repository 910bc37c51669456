using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.SubcontractorComparison
{
    /// <summary>
    /// Represents an exception that occurs when a SubcontractorComparison is not found.
    /// </summary>
    [Serializable]
    public sealed class SubcontractorComparisonNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Subcontractor Comparison with Id of {0} not found.";

        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorComparisonNotFoundException"/> class.
        /// </summary>
        /// <param name="comparisonId">Id of the Subcontractor Comparison.</param>
        /// <param name="additionalDetail">Additional comment to significantly help debugging for developers.</param>
        public SubcontractorComparisonNotFoundException(Guid comparisonId, string additionalDetail = null)
            : base(GetMessage(comparisonId, additionalDetail))
        {
        }

        /// <summary>
        /// The detail is appended after " - " only when it is non-empty, so callers can pass null
        /// to get the bare message.
        /// </summary>
        private static string GetMessage(Guid comparisonId, string additionalDetail)
        {
            string message = MessageTemplate.FormatWith(comparisonId);

            return additionalDetail.IsNullOrEmpty() ? message : $"{message} - {additionalDetail}";
        }
    }
}
