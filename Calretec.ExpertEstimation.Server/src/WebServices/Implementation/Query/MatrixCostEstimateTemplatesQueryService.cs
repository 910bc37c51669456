/*
 * Lists the cost estimate templates of one matrix and returns them inside a matrix-with-templates
 * DTO in the response. The project id comes from the current context when one was injected, and
 * otherwise from the request itself.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class MatrixCostEstimateTemplatesQueryService : IMatrixCostEstimateTemplatesQueryService
    {
        private readonly IMatrixCostEstimateTemplatesQueryDomainService _matrixCostEstimateTemplatesQueryDomainService;
        private readonly ICurrentContext _currentContext;

        /// <summary>
        /// Chains to the two-argument constructor with a null context, which makes
        /// GetMatrixCostEstimateTemplates read the project id from the request instead.
        /// </summary>
        public MatrixCostEstimateTemplatesQueryService(
            IMatrixCostEstimateTemplatesQueryDomainService matrixCostEstimateTemplatesQueryDomainService)
            : this(matrixCostEstimateTemplatesQueryDomainService, null)
        {
        }

        public MatrixCostEstimateTemplatesQueryService(
            IMatrixCostEstimateTemplatesQueryDomainService matrixCostEstimateTemplatesQueryDomainService,
            ICurrentContext currentContext)
        {
            _matrixCostEstimateTemplatesQueryDomainService = matrixCostEstimateTemplatesQueryDomainService;
            _currentContext = currentContext;
        }

        public GetMatrixCostEstimateTemplatesResponse GetMatrixCostEstimateTemplates(
            GetMatrixCostEstimateTemplatesRequest request)
        {
            // Example: if the service was built through the one-argument constructor and the
            // request's ProjectId is 7, the null check falls back to request.ProjectId, so
            // templates of project 7 are fetched. When a context is present, the request's
            // ProjectId is ignored.
            var costEstimateTemplates = new MatrixWithCostEstimateTemplatesDto
            {
                CostEstimateTemplates = _matrixCostEstimateTemplatesQueryDomainService
                    .GetAll(_currentContext != null ? _currentContext.ProjectId : request.ProjectId, request.MatrixId).ToList()
            };
            return new GetMatrixCostEstimateTemplatesResponse
            {
                CostEstimateTemplates = costEstimateTemplates
            };
        }
    }
}
