using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    public partial class IgnoredHiddenDirectItemInSpreadGroupProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public IgnoredHiddenDirectItemInSpreadGroupProjectMessage(string name, Guid entityId, int totalHiddenItemsInSpreadGroup)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.None, ProjectMessageTypeResources.IgnoredHiddenDirectItemInSpreadGroupFormattedMessage.FormatWith(name, totalHiddenItemsInSpreadGroup), null, entityId, entityName: name)
        {
            Name = name;
            TotalHiddenItemsInSpreadGroup = totalHiddenItemsInSpreadGroup;
        }
    }
}
