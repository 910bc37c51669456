namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    /// <summary>
    /// The cost estimates of the direct cost schedule of a project.
    /// </summary>
    public interface IDirectCostEstimateAggregate : ICostEstimateAggregate
    {
    }
}
