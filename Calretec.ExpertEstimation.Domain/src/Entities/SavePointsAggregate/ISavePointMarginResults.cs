/*
 * Read-only margin totals stored with a save point; either total may be null.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePointMarginResults : IGetPersisted
    {
        decimal? MarginTotal { get; }
        decimal? MarginTotalFromResourcesWithSellRates { get; }
    }
}
