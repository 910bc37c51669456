/*
 * Produces one summary per template cost-estimate line, in line order. Each summary carries only
 * the id, line number, resource id and exclusion flag. Quantity, formula, description and usage
 * are left unset.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class MatrixCostEstimateTemplateLineSummaryDtoDomainService : DomainService, IMatrixCostEstimateTemplateLineSummaryDtoDomainService
    {
        public CostEstimateLineSummaryDto[] ToDtos(MatrixCostEstimateTemplate template)
        {
            return template.CostEstimate.Lines.Select(line => new CostEstimateLineSummaryDto
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                ResourceId = line.ResourceId,
                IsExcluded = line.IsExcluded
            }).ToArray();
        }
    }
}
