/*
 * Flags a direct cost schedule line that has both an item resource and a cost estimate, with a
 * Highlight action on that line. The public constructor builds the text from a resource with the
 * line label nested inside it. The JSON constructor restores a stored message field by field. The
 * default level is DoNotRaise, and a clone is rebuilt from the line number and entity id only.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    /// <summary>
    /// Grouped under the DirectCostSchedule heading.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleItemHasItemResourceAndCostEstimateProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        /// <summary>
        /// Sets nothing of its own.
        /// </summary>
        public DirectCostScheduleItemHasItemResourceAndCostEstimateProjectMessage()
        { }

        /// <summary>
        /// Example: for lineNumber 7, the line label resource is filled with 7, and
        /// ScheduleItemHasItemResourceAndCostEstimate is then filled with that label. The source is
        /// fixed to DirectCostSchedule and the details are empty.
        /// </summary>
        public DirectCostScheduleItemHasItemResourceAndCostEstimateProjectMessage(int? lineNumber,
                                                                                  Guid entityId)
            : base(ProjectMessageSource.DirectCostSchedule,
                   ProjectMessageViewAction.Highlight,
                   ProjectMessageTypeResources.ScheduleItemHasItemResourceAndCostEstimate.FormatWith(ProjectMessageTypeResources.DirectCostScheduleLine.FormatWith(lineNumber)),
                   string.Empty,
                   entityId,
                   lineNumber,
                   lineNumber.ToString())
        { }

        /// <summary>
        /// Used by Json.NET when deserializing. Parameters bind by name and go to the base
        /// unchanged, so a stored level or text is kept as saved rather than worked out again.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleItemHasItemResourceAndCostEstimateProjectMessage(
                                                         ProjectMessageLevel level,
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
                                                         bool consolidateSimilarMessages)
            : base(
                  level: level,
                  source: source,
                  viewAction: viewAction,
                  errorMessage: errorMessage,
                  errorDetails: errorDetails,
                  entityId: entityId,
                  lineNumber: lineNumber,
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        { }

        /// <summary>
        /// DoNotRaise is the default level for this type.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.DoNotRaise;
        /// <summary>
        /// Returns the static default, so both ways of reading it agree.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Only LineNumber and EntityId are carried over; the text is formatted afresh in the
        /// constructor.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleItemHasItemResourceAndCostEstimateProjectMessage(LineNumber, EntityId);
    }
}
