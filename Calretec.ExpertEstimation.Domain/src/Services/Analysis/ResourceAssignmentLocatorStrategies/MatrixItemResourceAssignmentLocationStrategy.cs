/*
 * Gathers the resources named in the cost estimate templates of a project's matrices. The matrices
 * come from the repository through GetForRead. A single query flattens matrix, then template, then
 * estimate line into one sequence, keeping only lines whose ResourceId has a value. Every result
 * is tagged MatrixItemCostEstimate.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies {
    /// <summary>
    /// Finds all resource assignments in Matrix items
    /// </summary>
    public class MatrixItemResourceAssignmentLocationStrategy : ILocateResourceAssignment {

        private readonly IMatricesRepository _matriciesRepository;

        public MatrixItemResourceAssignmentLocationStrategy(IMatricesRepository matriciesRepository) {
            _matriciesRepository = matriciesRepository;
        }
        
        public ResourceAssignmentResultDto[] LocateResourceAssignments(Guid projectId) {
            // The anonymous wrappers carry the matrix through both SelectMany steps so each line
            // can report the matrix Id as ItemId. The template's identity is dropped, so a matrix
            // with two templates of two resource lines each gives four results that all share one
            // ItemId.
            var groupResourcesWithAssignments = _matriciesRepository
                .GetForRead(projectId, false)
                .ItemsById.Values
                .Select(matrix => new {
                    matrix, ceTemplates = matrix.MatrixCostEstimateTemplateList.Items
                })
                .SelectMany(eer => eer.ceTemplates.Select(template => new { eer, template }))
                .SelectMany(eerTemp => eerTemp.template
                    .CostEstimate
                    .Lines
                    .Select(cel => new { eerTemp, cel })
                    .Where(eem => eem.cel.ResourceId.HasValue)
                    .Select(eem => new ResourceAssignmentResultDto
                        {
                            ResourceId = eem.cel.ResourceId.Value,
                            ItemId = eem.eerTemp.eer.matrix.Id,
                            Location = ResourceAssignmentLocation.MatrixItemCostEstimate
                        }
                    )
                )
                .ToArray();

            return groupResourcesWithAssignments;
        }

    }

}
