/*
 * Reports which matrix cost estimate templates in a project use any resource listed in an
 * AreBeingReferencedCheck. The matrices are loaded once. Each template whose cost estimate has a
 * line naming a checked resource id adds a "Matrix Cost Estimate Template: matrix - template"
 * entry to CheckResults. It also adds that template's distinct matched ids to
 * ResourcesIdsBeingReferenced.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfResources.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByMatrixCostEstimateTemplates : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IMatricesRepository _matricesRepository;
        
        public EnsureTheyArentBeingUsedByMatrixCostEstimateTemplates(IMatricesRepository matricesRepository)
        {
            _matricesRepository = matricesRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var matrices = _matricesRepository.GetForRead(check.ProjectId);

            var resourceIdsToCheck = check.ResourcesToCheck.Keys
                .ToArray();
            
            // The matrix filter uses the same line test as the template filter below, so every
            // matrix reached here yields at least one template entry.
            foreach (var matrix in matrices.ItemsById.Values
                .Where(m => m.MatrixCostEstimateTemplateList.Items.Any(t => t.CostEstimate.Lines.Any(l => 
                    l.ResourceId.HasValue &&
                    resourceIdsToCheck.Contains((Guid)l.ResourceId)))).ToArray())
            {
                foreach (var costEstimateTemplate in matrix.MatrixCostEstimateTemplateList.Items
                    .Where(t => t.CostEstimate.Lines.Any(l => 
                        l.ResourceId.HasValue &&
                        resourceIdsToCheck.Contains((Guid)l.ResourceId))).ToArray())
                {
                    check.CheckResults.Add($"Matrix Cost Estimate Template: {matrix.Name} - {costEstimateTemplate.Name}");

                    // Suppose a template's lines name checked resource R twice and an unchecked
                    // resource once; this yields just R. The same id can still be added again from
                    // another template.
                    var resourceIds = costEstimateTemplate.CostEstimate.Lines.Where(l => 
                            l.ResourceId.HasValue &&
                            resourceIdsToCheck.Contains((Guid)l.ResourceId))
                        .Select(l => l.ResourceId!.Value)
                        .Distinct()
                        .ToArray();

                    check.ResourcesIdsBeingReferenced.AddRange(resourceIds);
                }
            }
        }
    }
}
