/*
 * Cost estimate context for a matrix item. It adds the parent's vertical and horizontal int
 * values.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IMatrixItemCostEstimateCalculationContext : ICostEstimateCalculationContext
    {
        int ParentVertical { get; }
        int ParentHorizontal { get; }
    }
}
