/*
 * Two overloads return a nullable decimal: one from a base resource, the other from an optional
 * template id and an already escalated base rate.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IResourceCalculationResultCalculator
    {
        decimal? Calculate(IResourceCalculationResultCalculatorContext context, IBaseResource baseResource);
        decimal? Calculate(IResourceCalculationResultCalculatorContext context, Guid? resourceTemplateId, decimal escalatedBaseRate);
    }
}
