/*
 * Declares lookups of a matrix's cost estimate templates: all of them as DTOs, one as an entity
 * found by name, and a template cost estimate.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IMatrixCostEstimateTemplatesQueryDomainService
    {
        MatrixCostEstimateTemplateDto[] GetAll(Guid projectId, Guid matrixId);
        MatrixCostEstimateTemplate GetByName(Guid projectId, Guid matrixId, string templateName);
        /// <summary>
        /// Unlike its siblings, this takes its arguments inside a RequestBase wrapper rather than
        /// as separate project and matrix Guids.
        /// </summary>
        GetMatrixTemplateCostEstimateResponse GetCostEstimate(RequestBase<GetMatrixTemplateCostEstimateRequest> request);
    }
}
