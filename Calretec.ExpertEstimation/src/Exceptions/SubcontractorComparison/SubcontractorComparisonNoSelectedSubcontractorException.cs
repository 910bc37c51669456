using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.SubcontractorComparison
{
    /// <summary>
    /// This exception is thrown when a Selected Subcontractor Comparison Subcontractor was required but not found.
    /// </summary>
    [Serializable]
    public sealed class SubcontractorComparisonNoSelectedSubcontractorException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "There is no Subcontractor marked as Selected in the Subcontractor Comparison '{0}'.";

        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorComparisonNoSelectedSubcontractorException"/> class.
        /// </summary>
        /// <param name="comparisonId">Id of the Subcontractor Comparison.</param>
        /// <param name="additionalDetail">Additional comment to significantly help debugging for developers.</param>
        public SubcontractorComparisonNoSelectedSubcontractorException(Guid comparisonId, string additionalDetail = null)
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
