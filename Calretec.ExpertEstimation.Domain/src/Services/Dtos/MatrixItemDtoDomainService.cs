/*
 * Converts one matrix item into its DTO, pairing each matrix attribute with a value taken either
 * from the item's stored inputs or from the calculation result's outputs. Both overloads share
 * this attribute logic. One takes the cost estimate template, uses its quantity and adds line
 * summaries computed by the injected results service. The other takes a quantity directly and sets
 * no line summaries.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class MatrixItemDtoDomainService : DomainService, IMatrixItemDtoDomainService
    {
        private readonly IMatrixResultsDtoDomainService _matrixResultsDtoDomainService;

        public MatrixItemDtoDomainService(IMatrixResultsDtoDomainService matrixResultsDtoDomainService)
        {
            _matrixResultsDtoDomainService = matrixResultsDtoDomainService;
        }

        public MatrixItemDto ToDto(MatrixItem matrixItem, IMatrixItemCalculationResult result,
            IEnumerable<MatrixAttribute> attributes, MatrixCostEstimateTemplate template, decimal? calculatedRate, decimal? sellRate, MatrixItemUseInProjectDto useInProject)
        {
            // Computed before the DTO so its line summaries can be copied below. result may be
            // null here, as it is when MatrixDtoDomainService finds no calculation result for the
            // item.
            MatrixItemCalculationResultDto matrixItemCalculationResultDto = this._matrixResultsDtoDomainService.ToMatrixItemCalculationResultDto(template, result);
            return new MatrixItemDto(matrixItem.Id, matrixItem.MatrixId, matrixItem.MatrixItemName, matrixItem.Location.Vertical, matrixItem.Location.Horizontal, template.Quantity, calculatedRate, sellRate, matrixItem.MatrixCostEstimateTemplateId, useInProject)
            {
                Attributes = attributes.Select(a =>
                {
                    IReadOnlyDictionary<System.Guid, decimal> attributeValues = matrixItem.GetAttributes();
                    return new MatrixItemAttributeDto()
                    {
                        Id = a.Id,
                        Name = a.Name,
                        Value = a.AttributeType == MatrixAttributeType.Input ? attributeValues.ContainsKey(a.Id) ? attributeValues[a.Id] : 0M : result != null && result.OutputAttributeValues.ContainsKey(a.Id) ? result.OutputAttributeValues[a.Id] : 0M,
                        AttributeType = a.AttributeType,
                        Description = a.Description
                    };
                }).ToList(),
                CostEstimateLineSummaries = matrixItemCalculationResultDto.CostEstimateLineSummaries ?? new List<Calretec.ExpertEstimation.Dtos.CostSchedules.CostEstimateLineSummaryDto>()
            };
        }

        /// <summary>
        /// Same attribute mapping as the template overload, but the quantity comes from the caller
        /// and no template or results service is used. CostEstimateLineSummaries is not assigned
        /// here.
        /// </summary>
        public MatrixItemDto ToDto(MatrixItem matrixItem, IMatrixItemCalculationResult result,
            MatrixAttribute[] attributes, decimal quantity, decimal? calculatedRate, decimal? sellRate, MatrixItemUseInProjectDto useInProject)
        {
            return new MatrixItemDto(matrixItem.Id, matrixItem.MatrixId, matrixItem.MatrixItemName, matrixItem.Location.Vertical, matrixItem.Location.Horizontal, quantity, calculatedRate, sellRate, matrixItem.MatrixCostEstimateTemplateId, useInProject)
            {
                Attributes = attributes.Select<MatrixAttribute, MatrixItemAttributeDto>(a =>
                {
                    IReadOnlyDictionary<System.Guid, decimal> attributeValues = matrixItem.GetAttributes();
                    return new MatrixItemAttributeDto()
                    {
                        Id = a.Id,
                        Name = a.Name,
                        Value = a.AttributeType == MatrixAttributeType.Input ? attributeValues.ContainsKey(a.Id) ? attributeValues[a.Id] : 0M : result != null && result.OutputAttributeValues.ContainsKey(a.Id) ? result.OutputAttributeValues[a.Id] : 0M,
                        AttributeType = a.AttributeType,
                        Description = a.Description
                    };
                }).ToList()
            };
        }

    }
}
