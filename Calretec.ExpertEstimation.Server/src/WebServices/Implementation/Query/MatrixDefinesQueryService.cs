/*
 * Answers two queries about the defines of one matrix in the current context's project: the define
 * list itself and the function metadata for those defines. Both methods pass the context's project
 * id and the request's matrix id to the same domain service.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class MatrixDefinesQueryService : IMatrixDefinesQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IMatrixDefinesQueryDomainService _matrixDefinesQueryDomainService;

        public MatrixDefinesQueryService(ICurrentContext currentContext, IMatrixDefinesQueryDomainService matrixDefinesQueryDomainService)
        {
            _currentContext = currentContext;
            _matrixDefinesQueryDomainService = matrixDefinesQueryDomainService;
        }

        public GetMatrixDefinesResponse GetMatrixDefines(GetMatrixDefinesRequest request)
        {
            // The domain service already returns the list DTO, so it goes into the response
            // without further mapping.
            var matrixDefineListDto = _matrixDefinesQueryDomainService.GetMatrixDefines(_currentContext.ProjectId, request.MatrixId);

            return new GetMatrixDefinesResponse
            {
                MatrixDefineList = matrixDefineListDto
            };
        }

        public GetMatrixDefineFunctionMetadataResponse GetMatrixDefineFunctionMetadata(
            GetMatrixDefineFunctionMetadataRequest request)
        {
            // ToList enumerates the metadata here, so the response carries a list rather than the
            // sequence the domain service returned.
            return new GetMatrixDefineFunctionMetadataResponse()
            {
                FunctionMetadata = _matrixDefinesQueryDomainService
                    .GetMatrixDefineFunctionMetadata(_currentContext.ProjectId, request.MatrixId).ToList()
            };
        }
    }
}
