/*
 * Reports a provisional sum item with zero quantity on a direct cost schedule line. The public
 * constructor takes the item id as entity id, formats the line number into the text, passes it as
 * the entity name text, and marks Spread as prevented. The default level is Error.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class ZeroQuantityProvisionalSumProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        public ZeroQuantityProvisionalSumProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// errorDetails is null; a null lineNumber gives an empty entity name via ToString.
        /// </summary>
        public ZeroQuantityProvisionalSumProjectMessage(Guid itemId, int? lineNumber) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.ZeroQuantityProvisionalSumFormattedMessage.FormatWith(lineNumber), null, itemId, lineNumber, lineNumber.ToString())
        {
            // Only direct construction adds Spread; deserialized instances rely on the JSON list.
            CalculationsPrevented.Add(ScheduledCalculationType.Spread);
        }

        /// <summary>
        /// unfinishedCount is accepted and not used. The lineNumber parameter is an int? and is
        /// bound by name, not by position.
        /// </summary>
        [JsonConstructor]
        protected ZeroQuantityProvisionalSumProjectMessage(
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
            // Written here as well as passed to the base constructor above.
            LineNumber = lineNumber;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Argument order is item id then line number, matching the public constructor.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new ZeroQuantityProvisionalSumProjectMessage(EntityId, LineNumber);
    }
}
