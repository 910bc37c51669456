namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    /// <summary>
    /// Marks the processors that allocate one kind of cost element (schedule item, cost
    /// estimate, line, resource or matrix item) to codes; the server registers every class
    /// carrying it with property injection, so processors can refer to each other.
    /// </summary>
    public interface ICostElementProcessor
    {
    }
}
