namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    /// <summary>
    /// Marks the builders of the contexts that the code allocation calculator works through.
    /// </summary>
    public interface ICodeSetCalculatorContextBuilder
    {
    }
}
