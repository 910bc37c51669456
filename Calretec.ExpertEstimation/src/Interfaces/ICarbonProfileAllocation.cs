/*
 * Links to a carbon profile by Guid with an optional multiplier.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICarbonProfileAllocation : IGetPersisted
    {
        Guid CarbonProfileId { get; }
        decimal? Multiplier { get; }
    }
}
