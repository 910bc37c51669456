using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.SubcontractorComparison
{
    [Serializable]
    /// <summary>
    /// Represents an exception that occurs when a CCRSubcontractor is not found.
    /// </summary>
    public sealed class SubcontractorNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Subcontractor with Id of {0} not found.";

        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorNotFoundException"/> class.
        /// </summary>
        /// <param name="comparisonId">Id of the Subcontractor.</param>
        /// <param name="additionalDetail">Additional comment to significantly help debugging for developers.</param>
        public SubcontractorNotFoundException(Guid comparisonId, string additionalDetail = null)
            : base(GetMessage(comparisonId, additionalDetail))
        {
        }

        /// <summary>
        /// The parameter named comparisonId holds a subcontractor id here. The detail is appended
        /// only when it is non-empty.
        /// </summary>
        private static string GetMessage(Guid comparisonId, string additionalDetail)
        {
            string message = MessageTemplate.FormatWith(comparisonId);

            return additionalDetail.IsNullOrEmpty() ? message : $"{message} - {additionalDetail}";
        }
    }
}
