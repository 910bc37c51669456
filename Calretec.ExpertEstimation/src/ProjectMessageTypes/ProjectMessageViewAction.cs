/*
 * Bit flags for how a message is viewed; values combine, with None as zero.
 */
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    [Flags]
    public enum ProjectMessageViewAction
    {
        None = 0,
        Filter = 1,
        Highlight = 2,
        Navigate = 4
    }
}
