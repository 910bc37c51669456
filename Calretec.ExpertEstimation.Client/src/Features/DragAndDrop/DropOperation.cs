using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{

    /// <summary>
    /// Despite the Flags attribute these values are sequential: Move (3) equals Insert |
    /// Unspecified, so test with equality.
    /// </summary>
    [System.Flags]
    public enum DropOperation
    {
        /// <summary>
        /// Replaces the values of the target.
        /// </summary>
        Set = 0,

        /// <summary>
        /// Inserts the values of the source.
        /// </summary>
        Insert = 1,
        
        /// <summary>
        /// Cannot determine the operation.
        /// </summary>
        Unspecified = 2,
        
        /// <summary>
        /// Moves the source.
        /// </summary>
        Move = 3,

        /// <summary>
        /// Merges the source into the target: the same operation as Set.
        /// </summary>
        Merge = Set,
    }
}
