/*
 * Flags a direct cost schedule parent line that carries its own cost. The text nests a
 * schedule-line phrase holding the line number inside the ScheduleItemHasCost resource, and the
 * line number also becomes the entity name text. The default level is DoNotRaise, and cloning
 * rebuilds from line number and entity id.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleParentItemHasCostProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        public DirectCostScheduleParentItemHasCostProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// The constructor body is empty, so LineNumber comes only from what the base constructor
        /// stores.
        /// </summary>
        public DirectCostScheduleParentItemHasCostProjectMessage(int? lineNumber, Guid entityId) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.ScheduleItemHasCost.FormatWith(ProjectMessageTypeResources.DirectCostScheduleLine.FormatWith(lineNumber)), string.Empty, entityId, lineNumber, lineNumber.ToString())
        {
        }

        /// <summary>
        /// No own fields; every serialized value is forwarded to the base.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleParentItemHasCostProjectMessage(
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
        /// DoNotRaise, returned by DefaultLevel.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.DoNotRaise;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleParentItemHasCostProjectMessage(LineNumber, EntityId);
    }
}
