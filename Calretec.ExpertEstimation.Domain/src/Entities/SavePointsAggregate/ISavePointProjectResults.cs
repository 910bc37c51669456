/*
 * Project-level totals stored with a save point: project, post-adjustment and provisional sum,
 * each nullable and read-only.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePointProjectResults : IGetPersisted
    {
        decimal? ProjectTotal { get; }
        decimal? PostadjustmentsTotal { get; }
        decimal? ProvisionalSumTotal { get; }
    }
}
