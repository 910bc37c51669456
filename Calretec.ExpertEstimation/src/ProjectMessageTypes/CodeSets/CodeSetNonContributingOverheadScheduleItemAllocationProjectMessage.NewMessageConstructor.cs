using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    public partial class CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage(Guid entityId, Guid? childEntityId = null, int lineNumber = 0)
            : base(ProjectMessageSource.CodeSetAllocations, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.CodeSetNonContributingOverheadScheduleItemAllocationProjectMessageDescription.FormatWith(lineNumber), null, entityId, childEntityId: childEntityId)
        {
            LineNumber = lineNumber;
        }
    }
}
