/*
 * Converts a matrix cost-estimate template into a DTO. The header fields are copied directly, and
 * the mode is taken from the template's cost estimate. The line summaries come from the injected
 * line-summary service, which is the class's only dependency and is called once per ToDto.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class MatrixCostEstimateTemplateDtoDomainService : DomainService, IMatrixCostEstimateTemplateDtoDomainService
    {
        readonly IMatrixCostEstimateTemplateLineSummaryDtoDomainService _matrixCostEstimateTemplateLineSummaryDtoDomainService;

        public MatrixCostEstimateTemplateDtoDomainService
        (
            IMatrixCostEstimateTemplateLineSummaryDtoDomainService matrixCostEstimateTemplateLineSummaryDtoDomainService
        )
        {
            _matrixCostEstimateTemplateLineSummaryDtoDomainService = matrixCostEstimateTemplateLineSummaryDtoDomainService;
        }

        /// <summary>
        /// CostEstimate must not be null, or reading Mode throws. The array returned by the
        /// line-summary service is copied into a list for the DTO.
        /// </summary>
        public MatrixCostEstimateTemplateDto ToDto(MatrixCostEstimateTemplate matrixCostEstimateTemplate)
        {
            return new MatrixCostEstimateTemplateDto
            {
                Id = matrixCostEstimateTemplate.Id,
                MatrixId = matrixCostEstimateTemplate.MatrixId,
                Name = matrixCostEstimateTemplate.Name,
                Quantity = matrixCostEstimateTemplate.Quantity,
                CostEstimateMode = matrixCostEstimateTemplate.CostEstimate.Mode,
                CostEstimateLineSummaries = _matrixCostEstimateTemplateLineSummaryDtoDomainService.ToDtos(matrixCostEstimateTemplate).ToList()
            };
        }
    }
}
