/*
 * Builds report rows for the matrix items a project uses. MapUsedMatrixItems loads the project's
 * matrices and their calculation results and groups the requested identifiers by matrix name. For
 * each used item it pairs the calculation result with the item's cost estimate template.
 * CreateMatrixItemDtos then turns each pair into a row, mapping the template's cost estimate lines
 * through the cost estimate line report service.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class MatrixItemReportDtoDomainService : DomainService, IMatrixItemReportDtoDomainService
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly ICostEstimateLineReportDtoDomainService _costEstimateLineReportDtoDomainService;

        public MatrixItemReportDtoDomainService(IMatricesCalculationResultsRepository matricesCalculationResultsRepository, IMatricesRepository matricesRepository, ICostEstimateLineReportDtoDomainService costEstimateLineReportDtoDomainService)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _matricesRepository = matricesRepository;
            _costEstimateLineReportDtoDomainService = costEstimateLineReportDtoDomainService;
        }

        public IEnumerable<MatrixItemReportDto> MapUsedMatrixItems(Guid projectId, IEnumerable<MatrixItemIdentifier> matrixIdetIdentifiers,
            ResourceUsageCalculator resourceUsageCalculator, IDictionary<Guid, IResource> resourceLookups, FormattingDto formattingSettings)
        {
            // Duplicate identifiers are dropped before grouping, so each matrix is processed once,
            // with the set of item names requested for it.
            IGrouping<string, MatrixItemIdentifier>[] distantMatricItems = matrixIdetIdentifiers.Distinct().GroupBy(m => m.MatrixName).ToArray();
            Dictionary<string, Entities.MatricesAggregate.MatrixEntity.IMatrix> matrices =
                _matricesRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(k => k.Name, v => v);
            Dictionary<string, Entities.MatricesCalculationResultsAggregate.MatrixCalculationResult> matricesResults =
                _matricesCalculationResultsRepository.GetForRead(projectId).ItemsById.Values
                    .ToDictionaryWithCapacity(k => k.MatrixName, v => v);
            
            // Matrices lacking either a definition or a calculation result are skipped without
            // error. The repositories are read when the method is called, but the per-matrix work
            // runs only as the returned sequence is enumerated, and runs again on each
            // enumeration.
            return distantMatricItems
                .Where(i => matrices.ContainsKey(i.Key) && matricesResults.ContainsKey(i.Key))
                .SelectMany(matrixItemIdentifiers =>
                {
                    Entities.MatricesAggregate.MatrixEntity.IMatrix matrixItem = matrices[matrixItemIdentifiers.Key];

                    HashSet<string> nameOfMatrixItemsUsed = matrixItemIdentifiers
                        .Select(i => i.MatrixItemName).ToHashSet();

                    // Indexes the matrix's templates by id for the per-item lookup below.
                    Dictionary<Guid, Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate> templateById = matrixItem.MatrixCostEstimateTemplateList.Items
                        .ToDictionaryWithCapacity(i => i.Id);

                    // Only used items are mapped, from name to template. Two items sharing a name
                    // make ToDictionary throw, and an item pointing at an unknown template id
                    // makes the indexer throw.
                    Dictionary<string, Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate> templateByMatrixItemName = matrixItem.MatrixItemList.Items
                        .Where(i => nameOfMatrixItemsUsed.Contains(i.MatrixItemName))
                        .ToDictionary(i => i.MatrixItemName, i => templateById[i.MatrixCostEstimateTemplateId]);

                    // The keys are the result objects themselves. A result whose used name has no
                    // matching matrix item makes the indexer throw. A used name that has no result
                    // yields no row.
                    Dictionary<Calculations.Results.IMatrixItemCalculationResult, Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate> itemResultsWithTemplate = matricesResults[matrixItemIdentifiers.Key].Results
                            .Where(i => nameOfMatrixItemsUsed.Contains(i.MatrixItemName))
                            .ToDictionary(i => i, i => templateByMatrixItemName[i.MatrixItemName]);

                    return CreateMatrixItemDtos(projectId, matrixItem.Name, itemResultsWithTemplate, resourceUsageCalculator, resourceLookups, formattingSettings);
                });
        }

        /// <summary>
        /// Yields one report row per result. Its cost estimate lines are built eagerly with ToList,
        /// from the template's estimate lines and the item's cost estimate calculation result. Mode
        /// and representation come from the template's estimate.
        /// </summary>
        IEnumerable<MatrixItemReportDto> CreateMatrixItemDtos(Guid projectId, string matrixName, Dictionary<Calculations.Results.IMatrixItemCalculationResult, Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate> itemResultsWithTemplate,
             ResourceUsageCalculator resourceUsageCalculator, IDictionary<Guid, IResource> resourceLookups, FormattingDto formattingSettings)
        {
            foreach (KeyValuePair<Calculations.Results.IMatrixItemCalculationResult, Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate> result in itemResultsWithTemplate)
            {
                var costEstimate = result.Value.CostEstimate;
                Calculations.Results.IMatrixItemCalculationResult value = result.Key;

                yield return new MatrixItemReportDto
                {
                    MatrixItemName = value.MatrixItemName,
                    MatrixName = matrixName,
                    CostEstimateLines = _costEstimateLineReportDtoDomainService.MapCostEstimateLines(projectId, costEstimate.Lines, value.CostEstimateCalculationResult, 
                        resourceUsageCalculator, resourceLookups, formattingSettings).ToList(),
                    CostEstimateMode = costEstimate.Mode,
                    CostEstimateRepresents = costEstimate.EstimateRepresents,
                };
            }
        }
    }
}
