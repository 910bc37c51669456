/*
 * Reports that the direct cost schedule total is zero, for the whole project. The public
 * constructor uses view action None, null details and a fixed resource text, and marks the Spread
 * calculation as prevented. The default level is Error.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectTotalOfZeroProjectMessage : ProjectMessage
    {
        public DirectTotalOfZeroProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// errorDetails is null here, not an empty string.
        /// </summary>
        public DirectTotalOfZeroProjectMessage(Guid projectId) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.None, ProjectMessageTypeResources.DirectTotalOfZero, null, projectId)
        {
            // Spread is added only in this constructor; a deserialized instance relies on the
            // serialized calculationsPrevented list instead.
            CalculationsPrevented.Add(ScheduledCalculationType.Spread);
        }

        /// <summary>
        /// Newtonsoft binds calculationsPrevented by name, so the prevented Spread entry returns
        /// from JSON rather than from the Add above.
        /// </summary>
        [JsonConstructor]
        protected DirectTotalOfZeroProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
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

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Goes through the public constructor, so the Spread entry is added again on the clone.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new DirectTotalOfZeroProjectMessage(EntityId);
    }
}
