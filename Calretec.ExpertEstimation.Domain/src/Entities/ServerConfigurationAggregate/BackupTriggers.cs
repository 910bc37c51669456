/*
 * Bit flags, so ProjectLoad | ProjectUnload gives 3, and None is 0.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate
{
    using System;

    [Flags]
    public enum BackupTriggers
    {
        None = 0,

        ProjectLoad = 1,

        ProjectUnload = 2
    }
}
