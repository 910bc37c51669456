/*
 * Reports a provisional sum item nested on a line where that is not allowed. Unlike its siblings,
 * the caller chooses the message source. The line number is formatted into the text and passed as
 * the entity name text. The default level is Error.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class NestedProvisionalSumItemProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        public NestedProvisionalSumItemProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// lineNumber.ToString() is formatted, so a null line gives an empty string in both the
        /// text and the entity name.
        /// </summary>
        public NestedProvisionalSumItemProjectMessage(ProjectMessageSource projectMessageSource, int? lineNumber, Guid entityId) : base(projectMessageSource, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.NestedProvisionalSumItem.FormatWith(lineNumber.ToString()), string.Empty, entityId, lineNumber, lineNumber.ToString())
        {
        }

        /// <summary>
        /// No own fields, so all values pass to the base, bound by name.
        /// </summary>
        [JsonConstructor]
        protected NestedProvisionalSumItemProjectMessage(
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
        /// Error, returned by DefaultLevel.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Passes Source back in, so a clone keeps whatever source the caller chose originally.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new NestedProvisionalSumItemProjectMessage(Source, LineNumber, EntityId);
    }
}
