/*
 * Describes the spreading error for a spread allocation to direct items inside a spread group. It
 * records source and destination line numbers and item ids through its base, plus the allocation
 * type. The JSON constructor restores a saved message and writes both line numbers onto the
 * instance again after the base call. CloneProjectMessage passes every stored value on to a
 * six-argument constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcSpreadAllocToDirectItemsInSpreadGroupProjectMessage : ProjectMessageWithSourceAndDestinationLineNumbers
    {
        /// <summary>
        /// Assigned only in a constructor; null after the parameterless one.
        /// </summary>
        public readonly string AllocationType;

        public SpreadCalcSpreadAllocToDirectItemsInSpreadGroupProjectMessage() { }

        /// <summary>
        /// Parameters bind by name to the saved JSON. The line numbers are int and can't be null,
        /// while the two item ids are nullable.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcSpreadAllocToDirectItemsInSpreadGroupProjectMessage(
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
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId,  sourceLineNumber, destinationLineNumber, sourceItemId, destinationItemId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // The line numbers are set here as well as in the base call, so the instance holds the
            // values bound from the JSON.
            AllocationType = allocationType;
            SourceLineNumber = sourceLineNumber;
            DestinationLineNumber = destinationLineNumber;
        }

        /// <summary>
        /// Error is the default level; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Argument order is allocation type, source line, destination line, source id, destination
        /// id, entity id.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            return new SpreadCalcSpreadAllocToDirectItemsInSpreadGroupProjectMessage(AllocationType, SourceLineNumber, DestinationLineNumber, SourceItemId, DestinationItemId, EntityId);
        }
    }
}
