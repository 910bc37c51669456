/*
 * Warns that a matrix item has been assigned more than once in the direct cost schedule. The
 * public constructor formats the matrix name and item name into the text, uses the matrix id as
 * entity id, and passes both names as entity and child entity names. The identifier is kept for
 * cloning.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class MatrixItemAssignedMultipleTimesProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Get-only, so only constructors assign it; the parameterless constructor leaves it null.
        /// </summary>
        public MatrixItemIdentifier Identifier { get; }

        public MatrixItemAssignedMultipleTimesProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// identifier must be non-null here, since its MatrixName and MatrixItemName are read
        /// before the body runs.
        /// </summary>
        public MatrixItemAssignedMultipleTimesProjectMessage(MatrixItemIdentifier identifier, Guid matrixId) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.MatrixItemAssignedMultipleTimes.FormatWith(identifier.MatrixName, identifier.MatrixItemName), null, matrixId, identifier.MatrixName, identifier.MatrixItemName)
        {
            Identifier = identifier;
        }

        /// <summary>
        /// Newtonsoft fills the get-only Identifier only through this by-name identifier parameter.
        /// </summary>
        [JsonConstructor]
        protected MatrixItemAssignedMultipleTimesProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            MatrixItemIdentifier identifier,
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
            Identifier = identifier;
        }

        /// <summary>
        /// Warning, returned through DefaultLevel.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Reuses the same Identifier reference and EntityId.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new MatrixItemAssignedMultipleTimesProjectMessage(Identifier, EntityId);
    }
}
