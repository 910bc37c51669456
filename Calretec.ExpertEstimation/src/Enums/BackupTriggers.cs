/*
 * Flags for the events that trigger a backup; for example, ProjectLoad | OnDelete is 5.
 */
using System;

namespace Calretec.ExpertEstimation.Enums
{
    [Flags]
    public enum BackupTriggers
    {
        None = 0,
        ProjectLoad = 1 << 0,
        ProjectUnload = 1 << 1,
        OnDelete = 1 << 2
    }
}
