/*
 * Exposes the ResourceUsage an implementer has accrued, read-only.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IAccrueResourceUsage
    {
        ResourceUsage AccruedResourceUsage { get; }
    }
}
