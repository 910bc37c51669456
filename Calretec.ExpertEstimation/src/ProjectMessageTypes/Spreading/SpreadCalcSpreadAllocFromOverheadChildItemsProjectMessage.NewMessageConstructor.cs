using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    public partial class SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage(string allocationType, int? lineNumber, Guid entityId)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.SpreadCalcSpreadAllocFromOverheadChildItems.FormatWith(allocationType, lineNumber), null, entityId, lineNumber: lineNumber)
        {
            AllocationType = allocationType;
        }
    }
}
