/*
 * Defines a calculator that returns a total allocated ResourceUsage. The items to include come
 * from a function of the context, so the caller chooses the item set, and a predicate marks which
 * direct items receive the spread pool.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.TotalAllocatedResourceUsage
{
    public interface ITotalAllocatedResourceUsageCalculator
    {
        ResourceUsage CalculateTotalAllocatedResourceUsage(
            ISpreadCalculatorContext context,
            Func<ISpreadCalculatorContext, IEnumerable<IScheduleItemForSpreadCalculations>> items,
            Func<IDirectScheduleItemForSpreadCalculations, bool> receivesSpreadPoolPredicate);
    }
}
