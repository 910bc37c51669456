using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.SubcontractorComparison
{
    /// <summary>
    /// Represents an exception that occurs when a CCRSubcontractorComparisonItem is not found
    /// </summary>
    [Serializable]
    public sealed class SubcontractorComparisonItemNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Subcontractor Item with Id of {0} not found.";

        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorComparisonItemNotFoundException"/> class.
        /// </summary>
        /// <param name="comparisonId">Id of the SubcontractorComparisonItem.</param>
        /// <param name="additionalDetail">Additional comment to significantly help debugging for developers.</param>
        public SubcontractorComparisonItemNotFoundException(Guid comparisonId, string additionalDetail = null)
            : base(GetMessage(comparisonId, additionalDetail))
        {
        }

        /// <summary>
        /// The detail is appended after " - " only when it is non-empty. Example: "Subcontractor
        /// Item with Id of {id} not found. - cache miss".
        /// </summary>
        private static string GetMessage(Guid comparisonId, string additionalDetail)
        {
            string message = MessageTemplate.FormatWith(comparisonId);

            return additionalDetail.IsNullOrEmpty() ? message : $"{message} - {additionalDetail}";
        }
    }
}
