/*
 * Holds a save point's metric results as a concrete array, not an interface sequence.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePointMetricResults : IGetPersisted
    {
        SavePointMetricResult[] Results { get; }
    }
}
