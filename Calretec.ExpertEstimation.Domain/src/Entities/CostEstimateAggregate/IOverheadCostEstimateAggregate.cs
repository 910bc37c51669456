namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    /// <summary>
    /// The cost estimates of the overhead cost schedule of a project.
    /// </summary>
    public interface IOverheadCostEstimateAggregate : ICostEstimateAggregate
    {
    }
}
