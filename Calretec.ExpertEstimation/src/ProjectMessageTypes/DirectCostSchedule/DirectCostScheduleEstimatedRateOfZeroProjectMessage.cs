/*
 * Describes a direct cost schedule line whose estimated rate is zero, as a message that highlights
 * that line. The public constructor builds the text from resources, nesting a line label inside
 * the zero-value message. The JSON constructor instead restores a stored message, passing every
 * base field through by name. The default level is DoNotRaise, and a clone is rebuilt from the
 * line number and entity id alone.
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
    /// The header attribute files this message under the DirectCostSchedule heading.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleEstimatedRateOfZeroProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        /// <summary>
        /// Sets nothing, so every inherited value keeps its default.
        /// </summary>
        public DirectCostScheduleEstimatedRateOfZeroProjectMessage()
        { }

        /// <summary>
        /// Worked example: for lineNumber 12, DirectCostScheduleLine is filled with 12 first, and
        /// that label then fills ScheduleItemWithZeroValueFormattedMessage. The outer text
        /// therefore holds the label, not the bare number. The line number also reaches the base
        /// twice, as an int? and as text, and a null line number turns into an empty string through
        /// Nullable ToString.
        /// </summary>
        public DirectCostScheduleEstimatedRateOfZeroProjectMessage(int? lineNumber,
                                                                   Guid entityId)
            : base(ProjectMessageSource.DirectCostSchedule,
                   ProjectMessageViewAction.Highlight,
                   ProjectMessageTypeResources.ScheduleItemWithZeroValueFormattedMessage.FormatWith(ProjectMessageTypeResources.DirectCostScheduleLine.FormatWith(lineNumber)),
                   string.Empty,
                   entityId,
                   lineNumber,
                   lineNumber.ToString())
        { }

        /// <summary>
        /// lineNumber is nullable here, so JSON that holds a null line number binds to this
        /// constructor.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleEstimatedRateOfZeroProjectMessage(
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
        /// Static, so the default level can be read from the type without an instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.DoNotRaise;
        /// <summary>
        /// Returns the static value, so the instance default and the type default cannot differ.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Goes through the public constructor, so the clone's text is formatted again from
        /// LineNumber and EntityId. No other value of this instance, such as its level, is passed
        /// to the new one.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleEstimatedRateOfZeroProjectMessage(LineNumber, EntityId);
    }
}
