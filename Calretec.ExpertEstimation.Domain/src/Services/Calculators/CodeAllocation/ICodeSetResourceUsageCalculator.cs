/*
 * Offers two calculations from the same context: Calculate returns allocation results keyed by
 * Guid, and CalculateOld returns a single CodeSetCodeAllocationValue.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Domain.Entities;
    using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;

    public interface ICodeSetResourceUsageCalculator
    {
        Dictionary<Guid, ICodeAllocationResult> Calculate(CodeSetResourceUsageCalculatorContext context);

        CodeSetCodeAllocationValue CalculateOld(CodeSetResourceUsageCalculatorContext context);
    }
}
