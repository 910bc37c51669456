namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    /// <summary>
    /// Marks a calculation context whose formulas resolve the functions available in the cost estimate.
    /// </summary>
    public interface IProvideContextForCostEstimateFunctions
    {
    }
}
