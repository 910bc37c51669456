/*
 * Declares building line summary DTOs from a matrix cost estimate template. It uses the same
 * CostEstimateLineSummaryDto type as the group resource line summaries.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IMatrixCostEstimateTemplateLineSummaryDtoDomainService
{
    CostEstimateLineSummaryDto[] ToDtos(MatrixCostEstimateTemplate template);
}
