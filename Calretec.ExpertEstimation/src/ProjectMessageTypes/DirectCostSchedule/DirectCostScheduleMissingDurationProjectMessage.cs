/*
 * Warns that a direct cost schedule line has no duration. The message is formatted in two steps:
 * the line number goes into a schedule-line phrase, and that phrase goes into the missing-duration
 * text. The line number is also passed as the entity name text. The default level is Warning.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleMissingDurationProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        public DirectCostScheduleMissingDurationProjectMessage()
        {
            // serialization only
        }

        public DirectCostScheduleMissingDurationProjectMessage(int? lineNumber, Guid entityId) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.MissingDurationValueFormattedMessage.FormatWith(ProjectMessageTypeResources.DirectCostScheduleLine.FormatWith(lineNumber)), string.Empty, entityId, lineNumber, lineNumber.ToString())
        {
            // Writes LineNumber again after the base constructor has received it.
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Carries no fields of its own, so the body is empty and all state passes through to the
        /// base by name-bound parameters.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleMissingDurationProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            int? lineNumber,
            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages
        ) : base(
            level,
            source,
            viewAction,
            errorMessage,
            errorDetails,
            entityId,
            lineNumber,
            calculationsPrevented,
            childEntityId,
            entityName,
            childEntityName,
            costEstimateLineNumber,
            viewTarget,
            consolidateSimilarMessages
        )
        {
        }

        /// <summary>
        /// Warning, returned through DefaultLevel.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Rebuilds from LineNumber and EntityId, so the text is formatted again.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleMissingDurationProjectMessage(LineNumber, EntityId);
    }
}
