/*
 * Single void entry point; results go through the supplied context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CostFlow
{
    public interface ICostFlowCalculator
    {
        void Calculate(ICostFlowCalculatorContext context);
    }
}
