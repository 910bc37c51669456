/*
 * Reads the items of one matrix in the current context's project, and reports conflicts for items
 * about to be pasted into that matrix. All three methods delegate to the matrix item query domain
 * service, using the context's project id and the request's matrix id.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class MatrixItemsQueryService : IMatrixItemsQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IMatrixItemQueryDomainService _matrixItemQueryDomainService;

        public MatrixItemsQueryService(ICurrentContext currentContext, IMatrixItemQueryDomainService matrixItemQueryDomainService)
        {
            _currentContext = currentContext;
            _matrixItemQueryDomainService = matrixItemQueryDomainService;
        }

        /// <summary>
        /// Calls the overload that takes no item ids. GetMatrixItems below also passes the
        /// request's MatrixItemIds to the three-argument overload.
        /// </summary>
        public GetAllMatrixItemsResponse GetAllMatrixItems(GetAllMatrixItemsRequest request)
        {
            return new GetAllMatrixItemsResponse
            {
                MatrixWithItems = _matrixItemQueryDomainService.GetMatrixItems(_currentContext.ProjectId, request.MatrixId)
            };
        }

        public GetMatrixItemsResponse GetMatrixItems(GetMatrixItemsRequest request)
        {
            return new GetMatrixItemsResponse
            {
                MatrixWithItems = _matrixItemQueryDomainService.GetMatrixItems(_currentContext.ProjectId, request.MatrixId, request.MatrixItemIds)
            };
        }

        /// <summary>
        /// Hands the request's ItemsToPaste, with the matrix id, to the domain service and lists
        /// the conflicts it yields.
        /// </summary>
        public GetMatrixItemConflictsResponse GetMatrixItemConflicts(GetMatrixItemConflictsRequest request)
        {
            return new GetMatrixItemConflictsResponse
            {
                Conflicts = _matrixItemQueryDomainService.GetMatrixItemConflicts(_currentContext.ProjectId, request.MatrixId, request.ItemsToPaste).ToList()
            };
        }
    }
}
