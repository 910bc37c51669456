/*
 * Describes a spreading warning about a spread allocation to direct items that have nominations.
 * Source and destination line numbers and item ids are kept by the base, and the allocation type
 * is kept here. The JSON constructor restores a saved message, and CloneProjectMessage passes
 * every stored value on to a six-argument constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage : ProjectMessageWithSourceAndDestinationLineNumbers
    {
        /// <summary>
        /// Assigned only in a constructor; null after the parameterless constructor.
        /// </summary>
        public readonly string AllocationType;

        public SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage() { }

        /// <summary>
        /// Unlike the other source-and-destination messages in this group, the line numbers are
        /// only given to the base and not set again here. The item ids may be null, but the int
        /// line numbers always hold a value.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage(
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
            AllocationType = allocationType;
        }

        /// <summary>
        /// Warning level, unlike the Error level of the other source-and-destination messages in
        /// this group.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // Order is allocation type, source line, destination line, source id, destination id,
            // entity id.
            return new SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage(AllocationType, SourceLineNumber, DestinationLineNumber, SourceItemId, DestinationItemId, EntityId);
        }
    }
}
