/*
 * Declares a helper that takes a redistribution context and two selector functions, each picking
 * one ResourceType-to-decimal dictionary from it: the values to redistribute and the base to
 * redistribute over.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
    public interface IRedistributeResourceTypeValueHelper : IAmACodeAllocationCalculatorDependency
    {
        void RedistributeResourceTypeValue(IIncomeRedistributionCalculatorContext redistributionContext, Func<IIncomeRedistributionCalculatorContext, Dictionary<ResourceType, decimal>> toRedistribute, Func<IIncomeRedistributionCalculatorContext, Dictionary<ResourceType, decimal>> redistributionBase);
    }
}
