/*
 * Maps each resource id listed by any code to a resource allocation for that code and stores the
 * map in the builder context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public class ResourceCodeAllocationsBuilderStrategy : ICodeAllocationsBuilderStrategy
    {
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            // There is no grouping step here, so each resource id becomes one key with one
            // allocation. A new allocation object is made for each resource-code pair, and no
            // Spread or Estimated type is set.
            var resourceCodeAllocations = codeSet.Items
                .SelectMany(code => code.ResourceIds, (code, allocatedResourceId) => new { allocatedResourceId, allocation = new ResourceCodeAllocation(code) })
                .ToDictionaryWithCapacity(i => i.allocatedResourceId, i => (ICodeAllocation)i.allocation);

            context.SetResourceAllocations(resourceCodeAllocations);
        }
    }
}
