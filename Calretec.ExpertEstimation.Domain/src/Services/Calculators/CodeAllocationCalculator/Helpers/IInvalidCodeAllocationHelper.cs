/*
 * Declares a helper that finds schedule items with invalid code allocations. It has one overload
 * for direct cost items and one for overhead cost items, and both read the shared usage context.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers
{
    public interface IInvalidCodeAllocationHelper: IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// Returns a set of Guids, so each invalid entry appears at most once.
        /// </summary>
        ISet<Guid> GetInvalidScheduleAllocations(ICodeSetResourceUsageCalculatorContext context, IDirectCostScheduleItem[] directCostItems);
        /// <summary>
        /// Same contract for an array of overhead cost schedule items.
        /// </summary>
        ISet<Guid> GetInvalidScheduleAllocations(ICodeSetResourceUsageCalculatorContext context, IOverheadCostScheduleItem[] overheadCostItems);
    }
}
