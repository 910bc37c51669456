using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces.ItemNotes
{
    /// <summary>
    /// Example entities that implement this interface: Base Resources, Resource Folders and Resource Usages.
    /// Example entities that do not implement this interface: User Defined Columns
    /// Example usage of this interface: Implementors can be linked to Item Notes.
    /// </summary>
    public interface IHaveItemNoteLinks
    {
        /// <summary>
        /// Ids of the item notes linked to this entity.
        /// </summary>
        IEnumerable<Guid> LinkedItemNoteIds { get; }
    }
}
