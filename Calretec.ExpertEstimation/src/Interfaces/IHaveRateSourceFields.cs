/*
 * Identifiable line tying a rate item to a rate source with an optional rate.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveRateSourceFields : IIdentifiable
    {
        Guid RateItemId { get; }
        Guid RateSourceId { get; }
        decimal? Rate { get; }
    }
}
