/*
 * Declares conversion of one matrix cost estimate template into its MatrixCostEstimateTemplateDto.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IMatrixCostEstimateTemplateDtoDomainService
{
    MatrixCostEstimateTemplateDto ToDto(MatrixCostEstimateTemplate matrixCostEstimateTemplate);
}
