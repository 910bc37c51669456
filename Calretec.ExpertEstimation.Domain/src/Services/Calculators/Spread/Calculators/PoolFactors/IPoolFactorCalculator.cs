/*
 * Declares a pool factor calculator that UseThisStrategy matches on three things: pool type,
 * whether specific allocation values are included, and an optional normal-spread flag. It returns
 * a decimal factor either overall or for one resource type.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors
{
    public interface IPoolFactorCalculator
    {
        SpreadPoolType Pool { get; }
        bool? AllocationsReceiveNormalSpread { get; }
        bool IncludingSpecificAllocationValue { get; }

        decimal CalculateFactor(ISpreadCalculatorContext context);
        decimal CalculateFactor(ISpreadCalculatorContext context, ResourceType resourceType);

        bool UseThisStrategy(SpreadPoolType spreadPoolType, bool includingSpecificAllocationValue, bool? allocationsReceiveNormalSpread = null);
    }
}
