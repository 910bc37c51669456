/*
 * Describes the spreading warning raised when an allocation to direct items by item value
 * allocates zero. The constructor formats the text from an item type and line number and makes the
 * item the entity. CloneProjectMessage rebuilds through that constructor from the stored
 * allocation type, line number and entity id.
 */
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcSpreadAllocToDirectItemsByItemValueZeroAllocatedProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Holds the itemType argument of the constructor; null after the parameterless
        /// constructor.
        /// </summary>
        public readonly string AllocationType;

        public SpreadCalcSpreadAllocToDirectItemsByItemValueZeroAllocatedProjectMessage() { }

        /// <summary>
        /// Uses Highlight as the view action, where the other messages in this group use None.
        /// itemType and itemLineNumber fill the template in that order, and the item id becomes the
        /// entity.
        /// </summary>
        public SpreadCalcSpreadAllocToDirectItemsByItemValueZeroAllocatedProjectMessage(string itemType,
            int? itemLineNumber,  System.Guid itemId)
            : base(
                ProjectMessageSource.Spread,
                ProjectMessageViewAction.Highlight,
                ProjectMessageTypeResources.SpreadAllocToDirectItemsByItemValueZeroAllocatedFormattedMessage.FormatWith(itemType, itemLineNumber),
                entityId: itemId,
                lineNumber: itemLineNumber)
        {
            AllocationType = itemType;
        }

        /// <summary>
        /// Warning level; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // AllocationType goes back in as itemType and EntityId as itemId, so the clone gets
            // the same text and item.
            return new SpreadCalcSpreadAllocToDirectItemsByItemValueZeroAllocatedProjectMessage(AllocationType, LineNumber, EntityId);
        }
    }
}
