/*
 * Reports a hidden child item on a direct cost schedule line. The public constructor takes the
 * item id as entity id and the line number, formats the line number into the message, and passes
 * it as the entity name text. It marks Spread as prevented. The default level is Error.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class HiddenDirectCostChildItemProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        public HiddenDirectCostChildItemProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// The parameter order is item id then line number, the reverse of several sibling
        /// messages; the clone follows this order.
        /// </summary>
        public HiddenDirectCostChildItemProjectMessage(Guid itemId, int? lineNumber) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.HiddenDirectCostChildItemFormattedMessage.FormatWith(lineNumber), null, itemId, lineNumber, lineNumber.ToString())
        {
            // Added only on direct construction; deserialized instances take the list from JSON.
            CalculationsPrevented.Add(ScheduledCalculationType.Spread);
        }

        /// <summary>
        /// The unfinishedCount parameter is accepted and not used. The lineNumber parameter is
        /// declared last and as int?, and Newtonsoft binds it by name regardless of position.
        /// </summary>
        [JsonConstructor]
        protected HiddenDirectCostChildItemProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            int unfinishedCount,
            Guid? childEntityId,
            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages,
            int? lineNumber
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
            // The deserialized value is written here in addition to being passed to the base
            // constructor.
            LineNumber = lineNumber;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// EntityId is passed as itemId, so the clone keeps the same item.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new HiddenDirectCostChildItemProjectMessage(EntityId, LineNumber);
    }
}
