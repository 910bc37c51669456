/*
 * Subcontractor comparison warning for an independent cost estimate that is under-allocated,
 * carrying the subcontractor name and comparison name. The protected JSON constructor forwards
 * level, texts, ids and prevented calculations to ProjectMessage and keeps the two names in
 * readonly fields. Cloning passes the names, entity id and child entity id to a new instance.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.SubcontractorComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.SubcontractorComparison)]
    public partial class SubcontractorComparisonUnderAllocatedIndependentCostEstimateProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Left null by the parameterless constructor; only the JSON constructor in this file
        /// assigns them.
        /// </summary>
        public readonly string SubcontractorName;
        public readonly string SubcontractorComparisonName;

        public SubcontractorComparisonUnderAllocatedIndependentCostEstimateProjectMessage() { }

        [JsonConstructor]
        protected SubcontractorComparisonUnderAllocatedIndependentCostEstimateProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string subcontractorName,
            string subcontractorComparisonName,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) :
            base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            SubcontractorName = subcontractorName;
            SubcontractorComparisonName = subcontractorComparisonName;
        }

        /// <summary>
        /// Warning level, the same as the over-allocated counterpart; DefaultLevel returns it.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Argument order is the names first, then the entity id, then the child entity id.
            return new SubcontractorComparisonUnderAllocatedIndependentCostEstimateProjectMessage(SubcontractorName, SubcontractorComparisonName, EntityId, ChildEntityId);
        }
    }
}
