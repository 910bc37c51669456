namespace Calretec.ExpertEstimation.Domain.Services.Calculators
{
    /// <summary>
    /// Marks the steps and calculators that the code allocation calculator is built from; the
    /// server registers every class carrying it for that calculator.
    /// </summary>
    public interface IAmACodeAllocationCalculatorDependency
    {
    }
}
