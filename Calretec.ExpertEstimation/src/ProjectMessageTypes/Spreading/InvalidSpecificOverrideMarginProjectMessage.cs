/*
 * Spreading warning for an invalid specific override margin on a line. It mirrors the extra-margin
 * message except for the formatted resource, while both use the same details resource.
 * Construction fixes the source to Spread and the view action to None, and the line number feeds
 * both LineNumber and the message text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class InvalidSpecificOverrideMarginProjectMessage : ProjectMessageWithLineNumber
    {
        public InvalidSpecificOverrideMarginProjectMessage() { }

        public InvalidSpecificOverrideMarginProjectMessage(int? lineNumber,
            Guid itemId) : base(
            ProjectMessageSource.Spread,
            ProjectMessageViewAction.None,
            ProjectMessageTypeResources.InvalidSpecificOverrideMarginFormattedMessage.FormatWith(lineNumber),
            ProjectMessageTypeResources.InvalidSpecificMargin,
            itemId,
            lineNumber)
        {
        }

        /// <summary>
        /// lineNumber is nullable, so a message whose JSON holds no line number is still rebuilt.
        /// </summary>
        [JsonConstructor]
        protected InvalidSpecificOverrideMarginProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            int? lineNumber,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }

        /// <summary>
        /// Warning rather than error; DefaultLevel exposes the same value per instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // A clone keeps only the line number and entity id; its text and details are
            // regenerated, and level, child ids and prevented calculations are not copied.
            return new InvalidSpecificOverrideMarginProjectMessage(LineNumber, EntityId);
        }
    }
}
