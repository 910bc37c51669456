/*
 * Reports, as a spreading warning, that an item's sell rate is below its estimated rate. It
 * carries no fields of its own beyond the line-numbered base data. The public constructor uses a
 * fixed resource text, with the item as the entity and the line number as the subject.
 * CloneProjectMessage rebuilds the message from the line number and entity id.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System.Globalization;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcSellRateSmallerThanEstimatedRateProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Leaves all base data at whatever the base's parameterless constructor sets.
        /// </summary>
        public SpreadCalcSellRateSmallerThanEstimatedRateProjectMessage() { }

        public SpreadCalcSellRateSmallerThanEstimatedRateProjectMessage(int? lineNumber, System.Guid itemId)
            : base(
                ProjectMessageSource.Spread,
                ProjectMessageViewAction.None,
                ProjectMessageTypeResources.SellRateSmallerThanEstimatedRateMessage,
                entityId: itemId,
                lineNumber: lineNumber,
                subject: lineNumber != null ? lineNumber.Value.ToString(CultureInfo.InvariantCulture) : null)
        {
        }

        /// <summary>
        /// The line number is nullable here, so a saved message with a null line number
        /// can be restored through this constructor.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcSellRateSmallerThanEstimatedRateProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            int? lineNumber,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }

        /// <summary>
        /// Warning level; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // Only LineNumber and EntityId are passed, so the clone's subject is derived again
            // from the line number.
            return new SpreadCalcSellRateSmallerThanEstimatedRateProjectMessage(LineNumber, EntityId);
        }
    }
}
