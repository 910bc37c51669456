/*
 * Answers read-only queries about the cost estimate templates of one matrix in a project. Each
 * method loads the project's matrices through the repository in read mode and finds the matrix by
 * id. If that matrix is missing, each method throws MatrixNotFoundException. GetAll maps every
 * template to a DTO, GetByName returns the template entity itself, and GetCostEstimate builds a
 * cost estimate DTO from one template and then attaches its managed defines. The injected services
 * are the only state, so calls need no particular order.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Exceptions.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class MatrixCostEstimateTemplatesQueryDomainService : DomainService, IMatrixCostEstimateTemplatesQueryDomainService
    {
        /// <summary>
        /// The injected collaborators are assigned once in the constructor. No method changes them.
        /// </summary>
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatrixCostEstimateTemplateDtoDomainService _dtoDomainService;
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        public MatrixCostEstimateTemplatesQueryDomainService(
            IMatricesRepository matricesRepository,
            IMatrixCostEstimateTemplateDtoDomainService dtoDomainService,
            IManagedDefinesDtoDomainService managedDefinesDtoDomainService)
        {
            _matricesRepository = matricesRepository;
            _dtoDomainService = dtoDomainService;
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }

        /// <summary>
        /// Gets the specified matrix cost estimate templates.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="matrixId">The matrix id.</param>
        public MatrixCostEstimateTemplateDto[] GetAll(Guid projectId, Guid matrixId)
        {
            var matrices = _matricesRepository.GetForRead(projectId);
            // The lookup is keyed by matrix id within the project's set, so an id from another
            // project is reported as not found.
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // Templates map to DTOs in list order. A matrix with no templates gives an empty
            // array, not an error.
            return matrix.MatrixCostEstimateTemplateList.Items.Select(_dtoDomainService.ToDto).ToArray();
        }

        /// <summary>
        /// Gets a matrix cost estimate template by its name, for one matrix.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="matrixId">The matrix id.</param>
        /// <param name="templateName">The template name.</param>
        public Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates.MatrixCostEstimateTemplate GetByName(
            Guid projectId,
            Guid matrixId,
            string templateName)
        {
            var matrices = _matricesRepository.GetForRead(projectId);
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                throw new MatrixNotFoundException(projectId, matrixId);
            }

            // Single throws when no template has this calvetro, case-sensitive name, and also when
            // two templates share it, so names must be unique within a matrix for this to succeed.
            return matrix.MatrixCostEstimateTemplateList.Items.Single(t => t.Name == templateName);
        }

        /// <summary>
        /// Builds the cost estimate DTO for one template of a matrix. The project comes from the
        /// request context, and the matrix and template ids come from the request body.
        /// </summary>
        public GetMatrixTemplateCostEstimateResponse GetCostEstimate(RequestBase<GetMatrixTemplateCostEstimateRequest> request)
        {
            var matrices = _matricesRepository.GetForRead(request.CurrentContext.ProjectId);
            if (!matrices.ItemsById.TryGetValue(request.Request.MatrixId, out var matrix))
            {
                throw new MatrixNotFoundException(
                    request.CurrentContext.ProjectId,
                    request.Request.MatrixId);
            }

            var template
                = matrix.GetTemplate(request.Request.MatrixCostEstimateTemplateId, true);
            // The DTO is built from the template's estimate, but it carries the template's id,
            // name and quantity, so callers see it under the template's identity.
            var costEstimateDto = template.CostEstimate.ToDto<CostEstimateDto>(
                template.Id,
                template.Name,
                template.Quantity);

            // Managed defines are set after ToDto and replace whatever value ToDto left. They are
            // resolved against the project from the request context.
            costEstimateDto.ManagedDefines = _managedDefinesDtoDomainService.CreateDefinesListDto(
                request.CurrentContext.ProjectId,
                template.CostEstimate.ManagedDefines);

            return new GetMatrixTemplateCostEstimateResponse
            {
                CostEstimate = costEstimateDto
            };
        }
    }
}
