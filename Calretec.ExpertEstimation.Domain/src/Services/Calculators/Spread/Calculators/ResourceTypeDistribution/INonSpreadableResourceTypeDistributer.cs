/*
 * Defines a single void entry point that works on the whole spread calculator context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution
{
    public interface INonSpreadableResourceTypeDistributer
    {
        void DistributeNonSpreadableResourceTypes(ISpreadCalculatorContext context);
    }
}
