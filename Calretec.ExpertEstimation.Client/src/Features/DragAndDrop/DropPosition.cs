using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Represents a position relative to an item being dragged into it.
    /// </summary>
    [System.Flags]
    public enum DropPosition
    {
        /// <summary>
        /// The position toward the top third of the item.
        /// </summary>
        Top = 0,

        /// <summary>
        /// The position toward the central third of the item.
        /// </summary>
        Centre = 1,

        /// <summary>
        /// The position toward the bottom third of the item.
        /// </summary>
        Bottom = 2,

        /// <summary>
        /// The position is not defined.
        /// </summary>
        Invalid = 3,
    }
}
