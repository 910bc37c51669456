namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    /// <summary>
    /// Marks the builders of the contexts that the code allocation calculator works through; as
    /// code allocation calculator dependencies they are registered by the server's scan.
    /// </summary>
    public interface ICodeSetCalculatorContextBuilder : IAmACodeAllocationCalculatorDependency
    {
    }
}
