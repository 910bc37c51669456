/*
 * Defines a strategy that receives the spread context plus the resource types that have no direct
 * total, and returns nothing.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution.DistributionStrategies
{
    public interface INonSpreadableResourceTypeDistributionStrategy
    {
        void Execute(
            ISpreadCalculatorContext context,
            IEnumerable<ResourceType> resourceTypesWithoutDirectTotal);
    }
}
