using System;

namespace Calretec.ExpertEstimation.Interfaces.ItemNotes
{
    /// <summary>
    /// Example entities that implement this interface: Base Resources, Resource Folders and Resource Usages.
    /// Example entities that do not implement this interface: User Defined Columns
    /// Example usage of this interface: Implementors can be linked to Item Notes.
    /// </summary>
    public interface IManageItemNoteLinks : IHaveItemNoteLinks
    {
        /// <summary>
        /// Returns whether the link was added. Adding a link that already exists can return false.
        /// </summary>
        bool AddItemNoteLink(Guid projectId, Guid itemNoteId);

        bool RemoveItemNoteLink(Guid projectId, Guid itemNoteId);
    }
}
