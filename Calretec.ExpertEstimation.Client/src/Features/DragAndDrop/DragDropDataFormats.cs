/*
 * Flag values for the kinds of data a drag can carry, with one bit per member.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    [System.Flags]
    public enum DragDropDataFormats
    {
        DirectCostScheduleItem = 1 << 0,
        CurrentProjectResource = 1 << 1,
        /// <summary>
        /// None is 4 rather than 0, so it is a bit of its own that can be combined with the other
        /// formats.
        /// </summary>
        None = 1 << 2,
        CostEstimateLine = 1 << 3,
        ExternalProjectResource = 1 << 4,
        OverheadCostScheduleItem = 1 << 5,
        MatrixItem = 1 << 6
    }
}
