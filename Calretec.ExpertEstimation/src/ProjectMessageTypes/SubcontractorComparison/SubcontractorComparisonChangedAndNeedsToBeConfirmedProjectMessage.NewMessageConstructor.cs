using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.SubcontractorComparison
{
    public partial class SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage(string subcontractorName, string subcontractorComparisonName, Guid entityId, Guid? childEntityId = null)
            : base(ProjectMessageSource.SubcontractorComparison, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.SubcontractorComparisonChangedAndNeedsToBeConfirmed.FormatWith(subcontractorName, subcontractorComparisonName), null, entityId, entityName: subcontractorComparisonName, childEntityName: subcontractorName, childEntityId: childEntityId)
        {
            SubcontractorName = subcontractorName;
            SubcontractorComparisonName = subcontractorComparisonName;
        }
    }
}
