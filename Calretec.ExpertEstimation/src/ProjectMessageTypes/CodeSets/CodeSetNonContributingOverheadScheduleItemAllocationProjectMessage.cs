/*
 * Carries a warning-level code set message that holds a line number beside the common base fields.
 * The JSON constructor passes only the base fields to the base. Cloning builds a new message from
 * EntityId, ChildEntityId and LineNumber.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    [ProjectMessageHeader(ProjectMessageHeading.CodeSets)]
    public partial class CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Get-only, so only a constructor can assign it.
        /// </summary>
        public int LineNumber { get; }

        public CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage()
        {
        }

        /// <summary>
        /// Every parameter here goes to the base constructor, and the body is empty.
        /// </summary>
        [JsonConstructor]
        protected CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
             Guid entityId, Guid? childEntityId, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The argument order is entity id, child entity id, then line number. Level and text
            // are not taken from this instance.
            return new CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage(EntityId, ChildEntityId, LineNumber);
        }
    }
}
