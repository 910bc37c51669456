/*
 * Describes the spreading error for a spread allocation to direct child items. It records a source
 * line and a destination line through its base, plus the allocation type. The JSON constructor
 * restores a saved message and also writes the two line numbers onto the instance after the base
 * call. CloneProjectMessage copies the allocation type, both line numbers, both item ids and the
 * entity id.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcSpreadAllocToDirectChildItemsProjectMessage : ProjectMessageWithSourceAndDestinationLineNumbers
    {
        /// <summary>
        /// Assigned only in a constructor; null after the parameterless constructor.
        /// </summary>
        public readonly string AllocationType;

        public SpreadCalcSpreadAllocToDirectChildItemsProjectMessage() { }

        /// <summary>
        /// The line numbers are plain int while the source and destination item ids are nullable,
        /// so either item id may be absent but both line numbers always hold a value.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcSpreadAllocToDirectChildItemsProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            string allocationType,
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
            // Both line numbers are written here as well as passed to the base, so the instance
            // ends up holding the values bound from the JSON.
            AllocationType = allocationType;
            SourceLineNumber = sourceLineNumber;
            DestinationLineNumber = destinationLineNumber;
        }

        /// <summary>
        /// Error level; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // Argument order is allocation type, source line, destination line, source id,
            // destination id, entity id.
            return new SpreadCalcSpreadAllocToDirectChildItemsProjectMessage(AllocationType, SourceLineNumber, DestinationLineNumber, SourceItemId, DestinationItemId, EntityId);
        }
    }
}
