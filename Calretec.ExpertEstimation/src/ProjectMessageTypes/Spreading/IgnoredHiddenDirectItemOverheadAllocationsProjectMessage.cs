/*
 * Spreading warning that records an allocation type and a count of hidden allocations that were
 * ignored, tied to an optional line number. Inheriting ProjectMessageWithLineNumber gives it the
 * nullable LineNumber, which the JSON constructor forwards to the base along with the shared
 * fields. Cloning rebuilds the message from the allocation type, line number, count and entity id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class IgnoredHiddenDirectItemOverheadAllocationsProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Both values are readonly and only the JSON constructor in this file assigns them; the
        /// parameterless constructor leaves null and zero.
        /// </summary>
        public readonly string AllocationType;
        public readonly int TotalHiddenAllocations;

        public IgnoredHiddenDirectItemOverheadAllocationsProjectMessage() { }

        /// <summary>
        /// lineNumber is nullable here, so a saved null line number is rebuilt through this
        /// path.
        /// </summary>
        [JsonConstructor]
        protected IgnoredHiddenDirectItemOverheadAllocationsProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string allocationType,
            int? lineNumber,
            int totalHiddenAllocations,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) :
            base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            AllocationType = allocationType;
            TotalHiddenAllocations = totalHiddenAllocations;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Every instance reports the same static Warning level.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Argument order differs from the JSON constructor: the entity id comes last, after
            // the count.
            return new IgnoredHiddenDirectItemOverheadAllocationsProjectMessage(AllocationType, LineNumber, TotalHiddenAllocations, EntityId);
        }
    }
}
