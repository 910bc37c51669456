/*
 * Reports an overhead cost schedule parent item that carries a cost. Its default level is
 * DoNotRaise. The public constructor nests two resources: the line number fills
 * OverheadCostScheduleLine, and that label then fills ScheduleItemHasCost. The line number as text
 * is used as the entity name. Both constructors forward to
 * OverheadCostScheduleProjectMessageWithLineNumber.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class OverheadCostScheduleParentItemHasCostProjectMessage : OverheadCostScheduleProjectMessageWithLineNumber
    {
        public OverheadCostScheduleParentItemHasCostProjectMessage()
        {
        }

        /// <summary>
        /// The entity name is lineNumber.ToString(). A null int? converts to an empty string, and a
        /// line of 12 becomes "12". The details are left empty.
        /// </summary>
        public OverheadCostScheduleParentItemHasCostProjectMessage(int? lineNumber, Guid entityId)
            : base(ProjectMessageSource.OverheadCostSchedule, ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.ScheduleItemHasCost.FormatWith(ProjectMessageTypeResources.OverheadCostScheduleLine.FormatWith(lineNumber)), 
                string.Empty, entityId, lineNumber, lineNumber.ToString())
        {
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor. Its arguments go to the base JSON constructor in
        /// the base's order: line number, prevented calculations, then child id.
        /// </summary>
        [JsonConstructor]
        protected OverheadCostScheduleParentItemHasCostProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction,
            string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, int? lineNumber, List<ScheduledCalculationType> calculationsPrevented,
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName,
                childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }

        /// <summary>
        /// Unlike most other messages, this one defaults to DoNotRaise rather than Warning or
        /// Error.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.DoNotRaise;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning keeps only the line number and the entity id. The text and the entity name
            // are derived again from the line number.
            return new OverheadCostScheduleParentItemHasCostProjectMessage(LineNumber, EntityId);
        }
    }
}
