/*
 * Returns attribute data for one matrix of the current context's project. This is either the
 * matrix's attribute list converted to DTOs, or define-token function metadata for one item cell
 * or for the matrix's template. The query domain service supplies the raw attributes and metadata,
 * and the DTO domain service converts each attribute one at a time. The project always comes from
 * the injected context, and the matrix id comes from the request.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class MatrixAttributesQueryService : IMatrixAttributesQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IMatrixAttributeQueryDomainService _matrixAttributeQueryDomainService;
        private readonly IMatrixAttributeDtoDomainService _matrixAttributeDtoDomainService;

        public MatrixAttributesQueryService(ICurrentContext currentContext,
            IMatrixAttributeQueryDomainService matrixAttributeQueryDomainService,
            IMatrixAttributeDtoDomainService matrixAttributeDtoDomainService)
        {
            _currentContext = currentContext;
            _matrixAttributeQueryDomainService = matrixAttributeQueryDomainService;
            _matrixAttributeDtoDomainService = matrixAttributeDtoDomainService;
        }

        /// <summary>
        /// Fetches the domain attributes first, then maps each through ToDto. ToList forces every
        /// conversion to run here, before the response is built. The matrix id is echoed from the
        /// request into the list DTO so the caller can tell which matrix the attributes belong to.
        /// </summary>
        public GetMatrixAttributesResponse GetMatrixAttributes(GetMatrixAttributesRequest request)
        {
            var attributes = _matrixAttributeQueryDomainService.GetAttributes(_currentContext.ProjectId, request.MatrixId);

            return new GetMatrixAttributesResponse
            {
                MatrixAttributeMetadataList = new MatrixAttributeMetadataListDto
                {
                    MatrixId = request.MatrixId,
                    MatrixAttributes = attributes.Select(ma => _matrixAttributeDtoDomainService.ToDto(ma)).ToList()
                }
            };
        }

        /// <summary>
        /// Locates the item by the request's Horizontal and Vertical values alongside the matrix
        /// id, and returns the metadata under DefineTokenMetadata.
        /// </summary>
        public GetMatrixItemAttributeFunctionMetadataResponse GetMatrixItemAttributeFunctionMetadata(
            GetMatrixItemAttributeFunctionMetadataRequest request)
        {
            return new GetMatrixItemAttributeFunctionMetadataResponse
            {
                DefineTokenMetadata = _matrixAttributeQueryDomainService
                    .GetMatrixItemAttributeFunctionMetadata(_currentContext.ProjectId, request.MatrixId, request.Horizontal, request.Vertical).ToList()
            };
        }

        /// <summary>
        /// Takes only the matrix id, with no Horizontal or Vertical values, unlike the item-level
        /// query above.
        /// </summary>
        public GetMatrixAttributeFunctionMetadataForTemplateResponse GetMatrixAttributeFunctionMetadataForTemplate(GetMatrixAttributeFunctionMetadataForTemplateRequest request)
        {
            return new GetMatrixAttributeFunctionMetadataForTemplateResponse
            {
                DefineTokenMetadata = _matrixAttributeQueryDomainService
                    .GetMatrixAttributeFunctionMetadataForTemplate(_currentContext.ProjectId, request.MatrixId)
                    .ToList()
            };
        }
    }
}
