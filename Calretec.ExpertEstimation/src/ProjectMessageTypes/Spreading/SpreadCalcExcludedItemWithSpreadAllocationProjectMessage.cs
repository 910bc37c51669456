/*
 * Spreading warning about an item excluded from the spread calculation although it has a spread
 * allocation, linking a source line to a destination line. It stores the allocation type itself
 * and inherits the source and destination line numbers and item ids from its base. The JSON
 * constructor restores all of these, and a clone is rebuilt from the allocation type, both line
 * numbers, both item ids and the entity id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcExcludedItemWithSpreadAllocationProjectMessage : ProjectMessageWithSourceAndDestinationLineNumbers
    {
        public readonly string AllocationType;

        public SpreadCalcExcludedItemWithSpreadAllocationProjectMessage() { }

        /// <summary>
        /// Unlike the base, the two line numbers are non-nullable int parameters here, so a message
        /// rebuilt this way always has a value on both sides.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcExcludedItemWithSpreadAllocationProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string allocationType,
            int sourceLineNumber,
            int destinationLineNumber,
            Guid? sourceItemId,
            Guid? destinationItemId,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) :
            base(level, source, viewAction, errorMessage, errorDetails, entityId, sourceLineNumber, destinationLineNumber, sourceItemId, destinationItemId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            AllocationType = allocationType;
            SourceLineNumber = sourceLineNumber;
            DestinationLineNumber = destinationLineNumber;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The entity id goes last in this argument list, after both item ids.
            return new SpreadCalcExcludedItemWithSpreadAllocationProjectMessage(AllocationType, SourceLineNumber, DestinationLineNumber, SourceItemId, DestinationItemId, EntityId);
        }
    }
}
