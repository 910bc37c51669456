/*
 * Describes the spreading warning for an item that receives no margin while having resources with
 * sell rates. It stores the item name and a spread-group flag beside the line-numbered base data.
 * Saved messages come back through the JSON constructor, and CloneProjectMessage passes these
 * values on to a four-argument constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage : ProjectMessageWithLineNumber
    {
        public readonly string ItemName;
        /// <summary>
        /// Restored from the isSpreadGroup JSON value and handed on unchanged by the clone; it is
        /// false on an instance made through the parameterless constructor.
        /// </summary>
        public readonly bool IsSpreadGroup;

        public SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage() { }

        /// <summary>
        /// Parameters bind to JSON properties by name, so their order here does not matter, but
        /// their names must match the saved property names.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            string itemName,
            int? lineNumber,
            bool isSpreadGroup,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId,
            lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            ItemName = itemName;
            IsSpreadGroup = isSpreadGroup;
        }

        /// <summary>
        /// Warning, so this message is reported at a lower level than the Error messages in this
        /// group.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // Order is line number, item name, flag, entity id.
            return new SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage(LineNumber, ItemName, IsSpreadGroup, EntityId);
        }
    }
}
