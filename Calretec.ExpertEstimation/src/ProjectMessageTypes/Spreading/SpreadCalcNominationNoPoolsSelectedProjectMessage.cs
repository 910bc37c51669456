/*
 * Describes the spreading error for a nominated item when no pools are selected. The public
 * constructor formats the text from the item name and id and makes the item the entity. The JSON
 * constructor restores the same data from a saved message, and CloneProjectMessage makes a copy
 * through the public constructor, so the text is regenerated rather than copied.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcNominationNoPoolsSelectedProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Assigned by both non-default constructors; null after the parameterless one.
        /// </summary>
        public readonly string ItemName;

        public SpreadCalcNominationNoPoolsSelectedProjectMessage() { }

        /// <summary>
        /// itemName and itemId both fill the template. The details text InvalidNominatedItem is
        /// shared with the locked-sell-rate message. The item id is the entity, and itemName is
        /// handed to the base as well.
        /// </summary>
        public SpreadCalcNominationNoPoolsSelectedProjectMessage(int? lineNumber, string itemName, System.Guid itemId)
            : base(
                ProjectMessageSource.Spread,
                ProjectMessageViewAction.None,
                ProjectMessageTypeResources.SpreadCalcNominationNoPoolsSelected.FormatWith(itemName, itemId),
                ProjectMessageTypeResources.InvalidNominatedItem,
                itemId,
                lineNumber,
                itemName)
        {
            ItemName = itemName;
        }

        /// <summary>
        /// Each parameter binds to the JSON property of the same name, so renaming itemName or
        /// ItemName breaks restoring saved messages.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcNominationNoPoolsSelectedProjectMessage(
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
        /// Error is the default level here; DefaultLevel exposes the same value on an instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // EntityId goes back in as itemId, so the clone keeps the same item and formats its
            // text from ItemName and that id.
            return new SpreadCalcNominationNoPoolsSelectedProjectMessage(LineNumber, ItemName, EntityId);
        }
    }
}
