/*
 * Groups per-type margin contexts by ResourceType and adds a single decimal MarginTotal.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    public interface ICodeSetResourceUsageMarginCalculatorContext
    {
        Dictionary<ResourceType, ICodeSetResourceTypeMarginCalculationResultContext> ResourceTypeMarginResults { get; }
        decimal MarginTotal { get; }
    }
}
