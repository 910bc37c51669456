/*
 * Reports how many direct cost items are unfinished across a project. The public constructor
 * builds grammatical text from the count, uses Filter as the view action, and marks Spread as
 * prevented. The count is stored for cloning, and the default level is Error.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class UnfinishedDirectCostItemProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly, assigned only by the two constructors.
        /// </summary>
        public readonly int UnfinishedCount;

        public UnfinishedDirectCostItemProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// Example: count 3 formats "are", 3, "s"; count 1 formats "is", 1, ""; count 0 also takes
        /// "is" and "", because only values above one switch to plural.
        /// </summary>
        public UnfinishedDirectCostItemProjectMessage(int unfinishedCount, Guid projectId) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.Filter, ProjectMessageTypeResources.UnfinishedDirectCostItemFormattedMessage.FormatWith(unfinishedCount > 1 ? "are" : "is", unfinishedCount, unfinishedCount > 1 ? "s" : ""), null, projectId)
        {
            UnfinishedCount = unfinishedCount;
            // Added only here; deserialized instances keep the serialized list instead.
            CalculationsPrevented.Add(ScheduledCalculationType.Spread);
        }

        [JsonConstructor]
        protected UnfinishedDirectCostItemProjectMessage(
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
            // Newtonsoft supplies unfinishedCount by name; it cannot be set later because the
            // field is readonly.
            UnfinishedCount = unfinishedCount;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Rebuilds from the count, so the plural text is recomputed and Spread is added again.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new UnfinishedDirectCostItemProjectMessage(UnfinishedCount, EntityId);
    }
}
