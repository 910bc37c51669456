using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    public partial class IgnoredHiddenDirectItemOverheadAllocationsProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public IgnoredHiddenDirectItemOverheadAllocationsProjectMessage(string allocationType, int? lineNumber, int totalHiddenAllocations, Guid entityId)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.IgnoredHiddenDirectItemOverheadAllocationsFormattedMessage.FormatWith(allocationType, lineNumber, totalHiddenAllocations), null, entityId, lineNumber: lineNumber)
        {
            AllocationType = allocationType;
            TotalHiddenAllocations = totalHiddenAllocations;
        }
    }
}
