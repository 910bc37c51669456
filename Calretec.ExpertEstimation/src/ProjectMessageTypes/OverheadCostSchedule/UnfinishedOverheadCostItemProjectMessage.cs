/*
 * Reports, at the Error level, how many overhead cost items are unfinished, using the project id
 * as the entity. The public constructor picks singular or plural words for the resource text. It
 * also records Spread among the prevented calculations. The JSON constructor restores the stored
 * list instead.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.OverheadCostSchedule)]
    public class UnfinishedOverheadCostItemProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Keeps the count so that a clone can rebuild the same wording.
        /// </summary>
        public readonly int UnfinishedCount;

        public UnfinishedOverheadCostItemProjectMessage()
        {
        }

        /// <summary>
        /// Only counts above 1 take the plural forms. For example, 3 fills the resource with "are",
        /// 3, "s", and 1 fills it with "is", 1, "".
        /// </summary>
        public UnfinishedOverheadCostItemProjectMessage(int unfinishedCount, Guid projectId)
            : base(ProjectMessageSource.OverheadCostSchedule, ProjectMessageViewAction.Filter,
                ProjectMessageTypeResources.UnfinishedOverheadCostItemFormattedMessage.FormatWith(unfinishedCount > 1 ? "are" : "is", 
                    unfinishedCount, unfinishedCount > 1 ? "s" : ""), null, projectId)
        {
            UnfinishedCount = unfinishedCount;
            // This line marks the Spread calculation as blocked. The JSON constructor does not
            // repeat it and relies on the deserialized list.
            CalculationsPrevented.Add(ScheduledCalculationType.Spread);
        }

        [JsonConstructor]
        protected UnfinishedOverheadCostItemProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction,
            string errorMessage, string errorDetails, Guid entityId, int unfinishedCount, List<ScheduledCalculationType> calculationsPrevented,
            Guid? childEntityId, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName,
                costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            UnfinishedCount = unfinishedCount;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The clone passes through the public constructor, so Spread is added to its
            // CalculationsPrevented again rather than copied.
            return new UnfinishedOverheadCostItemProjectMessage(UnfinishedCount, EntityId);
        }
    }
}
