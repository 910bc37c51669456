/*
 * Describes the spreading error for a spread allocation to a direct cost item that does not
 * contribute. It keeps the allocated item type here, and the source and destination line numbers
 * and item ids in its base. A saved message is restored through the JSON constructor.
 * CloneProjectMessage copies the message by passing all stored values on to a six-argument
 * constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcSpreadAllocToNonContributingDirectCostItemProjectMessage : ProjectMessageWithSourceAndDestinationLineNumbers
    {
        /// <summary>
        /// Unlike the AllocationType field of its siblings, this field is named for the allocated
        /// item type; it is null after the parameterless constructor.
        /// </summary>
        public readonly string AllocatedItemType;

        public SpreadCalcSpreadAllocToNonContributingDirectCostItemProjectMessage() { }

        /// <summary>
        /// allocatedItemType binds by name from the saved JSON, while the int line numbers and
        /// nullable item ids go straight to the base.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcSpreadAllocToNonContributingDirectCostItemProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            string allocatedItemType,
            int sourceLineNumber,
            int destinationLineNumber,
            System.Guid? sourceItemId,
            System.Guid? destinationItemId,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, sourceLineNumber, destinationLineNumber, sourceItemId, destinationItemId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            AllocatedItemType = allocatedItemType;
        }

        /// <summary>
        /// Error level; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // The allocated item type comes first, then source line, destination line, source id,
            // destination id and entity id.
            return new SpreadCalcSpreadAllocToNonContributingDirectCostItemProjectMessage(AllocatedItemType, SourceLineNumber, DestinationLineNumber, SourceItemId, DestinationItemId, EntityId);
        }
    }
}
