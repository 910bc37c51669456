/*
 * Subcontractor comparison warning that a comparison changed and must be confirmed, naming the
 * subcontractor and the comparison. It is rebuilt from JSON through the protected constructor,
 * which passes the shared fields to ProjectMessage and keeps the two names. Cloning creates a
 * fresh message from the two names, the entity id and the child entity id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.SubcontractorComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.SubcontractorComparison)]
    public partial class SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly and assigned only at construction; null after the parameterless constructor.
        /// </summary>
        public readonly string SubcontractorName;
        public readonly string SubcontractorComparisonName;

        public SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage() { }

        [JsonConstructor]
        protected SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage(ProjectMessageLevel level,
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
        /// Static so the warning level is known without an instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The child entity id is carried over along with the entity id; level, texts and
            // prevented calculations are not passed.
            return new SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage(SubcontractorName, SubcontractorComparisonName, EntityId, ChildEntityId);
        }
    }
}
