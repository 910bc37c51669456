/*
 * Pushes an allocation array onto a stack only when it holds items and returns whether it was
 * pushed, so callers can skip null or empty levels and branch on the result.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator
{
    internal static class CodeSetExtensions
    {
        public static bool PushAllocations(this Stack<ICodeAllocation[]> stack, ICodeAllocation[] allocs)
        {
            if (allocs.IsNullOrEmpty())
            {
                return false;
            }
            stack.Push(allocs);
            return true;
        }
    }
}
