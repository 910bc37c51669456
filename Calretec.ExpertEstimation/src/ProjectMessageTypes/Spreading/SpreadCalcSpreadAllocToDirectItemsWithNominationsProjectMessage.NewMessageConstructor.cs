using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    public partial class SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage(string allocationType, int? sourceLineNumber, int? destinationLineNumber, Guid? sourceItemId = null, Guid? destinationItemId = null, Guid entityId = default)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.SpreadCalcSpreadAllocToDirectItemsWithNominations.FormatWith(allocationType, sourceLineNumber, destinationLineNumber), null, entityId, sourceLineNumber, destinationLineNumber, sourceItemId, destinationItemId)
        {
            AllocationType = allocationType;
        }
    }
}
