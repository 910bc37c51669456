/*
 * Defines a pool generation strategy tied to one CalculateResourceSellRateMode. It generates into
 * the shared context using the values an ISpreadPoolGenerationContext exposes.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public interface ISpreadPoolGenerationStrategy
    {
        void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext);
        CalculateResourceSellRateMode SellRateMode { get; }
    }
}
