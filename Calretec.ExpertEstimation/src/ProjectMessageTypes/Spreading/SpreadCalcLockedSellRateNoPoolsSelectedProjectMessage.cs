/*
 * Describes the spreading error for an item with a locked sell rate when no pools are selected.
 * The public constructor formats the text from the item name and id and makes the item the entity.
 * The JSON constructor restores the same fields from a saved message, and CloneProjectMessage
 * rebuilds through the public constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcLockedSellRateNoPoolsSelectedProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Set by both non-default constructors; stays null after the parameterless one.
        /// </summary>
        public readonly string ItemName;

        public SpreadCalcLockedSellRateNoPoolsSelectedProjectMessage() { }

        /// <summary>
        /// Both itemName and itemId go into the template. The details text is InvalidNominatedItem,
        /// the same resource the nomination-with-no-pools message uses. The item id becomes the
        /// entity id, and itemName is also given to the base.
        /// </summary>
        public SpreadCalcLockedSellRateNoPoolsSelectedProjectMessage(int? lineNumber, string itemName, System.Guid itemId)
            : base(
                ProjectMessageSource.Spread,
                ProjectMessageViewAction.None,
                ProjectMessageTypeResources.SpreadCalcLockedSellRateNoPoolsSelected.FormatWith(itemName, itemId),
                ProjectMessageTypeResources.InvalidNominatedItem,
                itemId,
                lineNumber,
                itemName)
        {
            ItemName = itemName;
        }

        /// <summary>
        /// Names of these parameters must match the saved JSON properties for Newtonsoft.Json to
        /// bind them; the rest of the values go straight to the base.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcLockedSellRateNoPoolsSelectedProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            string itemName,
            int? lineNumber,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId,
            lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            ItemName = itemName;
        }

        /// <summary>
        /// Error is the default level for this message type; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Passing EntityId back as itemId keeps the clone pointing at the same item, and its
            // text is formatted afresh from ItemName and that id.
            return new SpreadCalcLockedSellRateNoPoolsSelectedProjectMessage(LineNumber, ItemName, EntityId);
        }
    }
}
