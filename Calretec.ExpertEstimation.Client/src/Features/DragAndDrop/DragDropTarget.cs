/*
 * A flags enum with a single target, DirectCostSchedule, whose value is zero.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    [System.Flags]
    public enum DragDropTarget
    {
        DirectCostSchedule = 0,
    }
}
