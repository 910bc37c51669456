/*
 * Turns matrix calculation results into DTOs keyed by matrix name, pairing each result with the
 * matrix definition it came from. ToMatrixResultsDto walks the matrices and, for each one that has
 * a result, calls ToMatrixItemCalculationResultDtos. That method matches item results to matrix
 * items by name and finds each item's cost estimate template by id.
 * ToMatrixItemCalculationResultDto then copies the item's figures. When both a cost estimate
 * result and a template exist, it also builds one line summary per line result, taking formula,
 * description and resource id from the template line with the same line number.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class MatrixResultsDtoDomainService : DomainService, IMatrixResultsDtoDomainService
    {
        public MatrixResultsDto ToMatrixResultsDto(Matrices matrices,
            Dictionary<string, IMatrixCalculationResult> resultsByMatrixName)
        {
            var matrixCalculationResultsByMatrixName = new Dictionary<string, MatrixCalculationResultDto>();
            // The matrices drive the loop, so a matrix with no entry in resultsByMatrixName gets
            // no DTO, and results named after a matrix that is not in the aggregate are ignored.
            foreach (var matrix in matrices.ItemsById.Values)
            {
                if (resultsByMatrixName.TryGetValue(matrix.Name, out var matrixResults))
                {
                    var matrixItemCalculationResultDtos = ToMatrixItemCalculationResultDtos(matrix, matrixResults.Results);
                    var dto = new MatrixCalculationResultDto
                              {
                                  Results = matrixItemCalculationResultDtos.Values.ToList()
                              };
                    // Add throws if two matrices share a name, because the outer dictionary is
                    // keyed by name.
                    matrixCalculationResultsByMatrixName.Add(matrix.Name, dto);
                }
            }

            var matrixResultsDto = new MatrixResultsDto
                                   {
                                       ResultsByMatrixName = matrixCalculationResultsByMatrixName
                                   };
            return matrixResultsDto;
        }

        public IDictionary<string,
            MatrixItemCalculationResultDto> ToMatrixItemCalculationResultDtos(Entities.MatricesAggregate.MatrixEntity.IMatrix matrix,
                                                                              IEnumerable<IMatrixItemCalculationResult> results)
        {
            // Items are keyed by name and templates by id, so each result and its item's template
            // are found by lookup rather than by a search per result.
            var matrixItems = matrix.MatrixItemList.Items.ToDictionaryWithCapacity(mi => mi.MatrixItemName);
            var matrixCostEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items.ToDictionaryWithCapacity(cet => cet.Id);
            var dtos = new Dictionary<string, MatrixItemCalculationResultDto>();
            foreach (var result in results)
            {
                // A result whose MatrixItemName is not among this matrix's items yields no DTO and
                // is silently dropped.
                if (matrixItems.TryGetValue(result.MatrixItemName, out var matrixItem))
                {
                    // A missing template is passed on as null; the item's DTO is still made, but
                    // with an empty list of line summaries.
                    var matrixCostEstimateTemplate = matrixCostEstimateTemplates.TryGetValue(matrixItem.MatrixCostEstimateTemplateId, out var cet) ? cet : null;
                    // Add throws if two results carry the same item name.
                    dtos.Add(matrixItem.MatrixItemName, ToMatrixItemCalculationResultDto(matrixCostEstimateTemplate, result));
                }
            }

            return dtos;
        }

        public MatrixItemCalculationResultDto ToMatrixItemCalculationResultDto(Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate matrixCostEstimateTemplate,
                                                                  IMatrixItemCalculationResult result)
        {
            var costEstimateLinesSummaryDtos =
                new List<Calretec.ExpertEstimation.Dtos.CostSchedules.CostEstimateLineSummaryDto>();
            // A null result gives a DTO with every property at its default, not a null DTO.
            if (result == null)
            {
                return new MatrixItemCalculationResultDto();
            }

            // Without both a cost estimate result and a template there are no line summaries, yet
            // the item's own totals below are still filled.
            if (result.CostEstimateCalculationResult != null && matrixCostEstimateTemplate != null)
            {
                var costEstimateLinesByLineNumber = matrixCostEstimateTemplate.CostEstimate.Lines.ToDictionaryWithCapacity(line => line.LineNumber);
                foreach (var lineResult in result.CostEstimateCalculationResult.LineResults)
                {
                    // A line result with no template line of that number keeps its calculated
                    // values, but Formula, Description and ResourceId are left null.
                    var costEstimateLine = costEstimateLinesByLineNumber.TryGetValue(lineResult.LineNumber, out var line) ? line : null;
                    // Quantity, number and production come from the line result's calculated
                    // values; only the names (keys) of referenced defines are kept, and each
                    // referenced line's resource usage is converted with
                    // ResourceUsageTranslation.ToDto.
                    var lineSummaryDto = new Calretec.ExpertEstimation.Dtos.CostSchedules.CostEstimateLineSummaryDto
                                         {
                                             Id = lineResult.Id,
                                             LineNumber = lineResult.LineNumber,
                                             Quantity = lineResult.CalculatedQuantity,
                                             Number  = lineResult.CalculatedNumber,
                                             Production  = lineResult.CalculatedProduction,
                                             ResourceQuantity = lineResult.ResourceQuantity,
                                             Formula = costEstimateLine?.Formula,
                                             Description = costEstimateLine?.Description,
                                             ResourceId = costEstimateLine?.ResourceId,
                                             ReferencedDefines = lineResult.ReferencedDefines.Select(rd => rd.Key).ToList(),
                                             ReferencedLineResourceUsage = lineResult.ReferencedLineResourceUsage.ToDictionaryWithCapacity(k => k.Key, v => ResourceUsageTranslation.ToDto(v.Value)),
                                             IsExcluded = lineResult.IsExcluded
                                         };
                    costEstimateLinesSummaryDtos.Add(lineSummaryDto);
                }
            }
            // Item-level values come straight from the result; output attribute values are copied
            // into a new dictionary with the same keys and values.
            return new MatrixItemCalculationResultDto
            {
                Id = result.Id,
                MatrixItemName = result.MatrixItemName,
                Quantity = result.Quantity,
                CalculatedRate = result.CalculatedRate,
                ResourceUsage = ResourceUsageTranslation.ToDto(result.ResourceUsage),
                OutputAttributeValues = result.OutputAttributeValues.ToDictionaryWithCapacity(a => a.Key, a => a.Value),
                CostEstimateLineSummaries = costEstimateLinesSummaryDtos
            };
        }
    }
}
