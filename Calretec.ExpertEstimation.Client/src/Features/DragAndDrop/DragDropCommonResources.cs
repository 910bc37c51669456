/*
 * Fixed hint texts that the failure helpers of DragDropContextBase and the access check of
 * DragDropManager write into a drag-drop context for the drop hint to show.
 */
namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Texts shared by the drop validations and the drop hint.
    /// </summary>
    public static class DragDropCommonResources
    {
        public const string DropNotPossibleDropOperation = "Drop not possible";
        public const string SendResourceDropOperation = "Send Resource";
        public const string Unknown = "Unknown";
        public const string NoDropDataSourceData = "No data";
        public const string NoDropDataFailReason = "There is no data being dragged";
        public const string IncorrectDropDataFailReason = "The dragged data cannot be dropped here";
        /// <summary>
        /// Set by DragDropManager.CanDrop when any [Privilege] type of the manager is not granted
        /// for the current project.
        /// </summary>
        public const string NoAccessFailReason = "You do not have access to drag and drop here";
    }
}
