/*
 * Removes every trace of the removed resources from the project's code set, which is fetched for
 * write with the shared unit of work. For each code in each matrix it first drops each removed
 * resource id, then drops every group resource cost estimate line keyed by one of those ids.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    public class DeallocateCodes : EventHandlerBase, IHandle<ResourcesRemoved>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public DeallocateCodes(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository
            ) : base( unitOfWork )
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(ResourcesRemoved fact)
        {
            // The hash set makes the Contains check in the filter below cheap and collapses
            // duplicate ids in the fact.
            var removedIds = fact.Resources.Select(r => r.Id).ToHashSet();
            
            var codeSet = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            foreach (var matrix in codeSet.Items)
            {
                foreach (var code in matrix.Items)
                {
                    foreach (var removedId in removedIds)
                    {
                        code.RemoveResourceId(removedId);
                    }
                    
                    // Matching entries and their line ids are copied into arrays first, so
                    // removing lines below does not change a collection still being enumerated.
                    // Example: if resource R holds lines L1 and L2, both are captured, then
                    // removed as (R, L1) and (R, L2).
                    var innerAllocations = code.GroupResourceCostEstimateLines.Where(a => removedIds.Contains(a.Key)).Select(a => new
                    {
                        ResourceId = a.Key,
                        LineAllocationIds = a.Value.ToArray()
                    }).ToArray();
                    foreach (var innerAllocation in innerAllocations)
                    {
                        innerAllocation.LineAllocationIds.ForEach(id =>
                        {
                            code.RemoveGroupResourceCostEstimateLine(innerAllocation.ResourceId, id);
                        });
                    }
                }
            }
        }
    }
}
