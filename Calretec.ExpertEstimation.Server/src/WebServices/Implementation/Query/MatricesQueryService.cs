/*
 * Serves read-only matrix queries for the project held in the current context. It returns matrices
 * with their items, their results, cost estimate template usages, clipboard models, and the
 * resource and take-off reference names used by chosen matrix items. Each method reads ProjectId
 * from the injected context and hands it, with the request's ids, to either the matrix query
 * domain service or the matrices clipboard domain service. The result is placed in a new response.
 * Several results pass through ToList, so the response holds a list enumerated here rather than
 * the sequence the domain service returned.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class MatricesQueryService : IMatricesQueryService
    {
        private readonly IMatrixQueryDomainService _matrixQueryDomainService;
        private readonly IMatricesClipboardDomainService _matricesClipboardDomainService;
        private readonly ICurrentContext _currentContext;

        public MatricesQueryService(IMatrixQueryDomainService matrixQueryDomainService,
            IMatricesClipboardDomainService matricesClipboardDomainService, ICurrentContext currentContext)
        {
            _matrixQueryDomainService = matrixQueryDomainService;
            _matricesClipboardDomainService = matricesClipboardDomainService;
            _currentContext = currentContext;
        }

        /// <summary>
        /// The request object is not read; only the project in the current context decides which
        /// matrices come back.
        /// </summary>
        public GetAllMatricesWithItemsResponse GetAllMatricesWithItems(GetAllMatricesWithItemsRequest request)
        {
            return new GetAllMatricesWithItemsResponse
            {
                Items =
                    _matrixQueryDomainService.GetAllForProject(_currentContext.ProjectId).ToList()
            };
        }

        /// <summary>
        /// Results are assigned as returned, with no ToList, so the response carries whatever the
        /// domain service hands back.
        /// </summary>
        public GetAllMatricesResultsResponse GetAllMatricesResults(GetAllMatricesResultsRequest request)
        {
            return new GetAllMatricesResultsResponse
            {
                Results = _matrixQueryDomainService.GetAllResultsForProject(_currentContext.ProjectId)
            };
        }

        /// <summary>
        /// Narrows the usage lookup by both the matrix id and the matrix item id taken from the
        /// request.
        /// </summary>
        public GetMatrixCostEstimateTemplateUsagesResponse GetMatrixCostEstimateTemplateUsages(
            GetMatrixCostEstimateTemplateUsagesRequest request)
        {
            return new GetMatrixCostEstimateTemplateUsagesResponse
            {
                MatrixCostEstimateTemplateUsages =
                    _matrixQueryDomainService.GetMatrixCostEstimateTemplateUsages(_currentContext.ProjectId, request.MatrixId, request.MatrixItemId)
            };
        }
        public GetMatricesForClipboardResponse GetMatricesForClipboard(GetMatricesForClipboardRequest request)
        {
            return new GetMatricesForClipboardResponse
            {
                MatricesClipboardModel =
                    _matricesClipboardDomainService.GetMatricesForClipboard(_currentContext.ProjectId, request.MatrixIds)
            };
        }

        /// <summary>
        /// Calls the clipboard service's variant that keeps only the components used by the given
        /// matrix items, not the whole-matrix call used above.
        /// </summary>
        public GetMinimalisticMatricesForClipboardResponse GetMinimalisticMatricesForClipboard(GetMinimalisticMatricesForClipboardRequest request)
        {
            return new GetMinimalisticMatricesForClipboardResponse
            {
                MatrixClipboard = _matricesClipboardDomainService.GetMatricesWithOnlyUsedComponentsForClipboard(_currentContext.ProjectId, request.MatrixItemIdentifiers).ToList()
            };
        }

        /// <summary>
        /// Looks up resource names for the request's matrix item identifiers within the context
        /// project and enumerates them into a list.
        /// </summary>
        public GetResourceNamesUsedByResponse GetResourceNamesUsedBy(GetResourceNamesUsedByRequest request)
        {
            return new GetResourceNamesUsedByResponse
            {
                ResourceNamesUsedBy = _matrixQueryDomainService.GetResourceNamesUsedBy(_currentContext.ProjectId,request.MatrixItemIdentifiers).ToList()
            };
        }

        /// <summary>
        /// Same pattern as the method above, but it asks for take-off reference names for the given
        /// matrix item identifiers.
        /// </summary>
        public GetTakeOffReferenceNamesResponse GetTakeOffReferenceNames(GetTakeOffReferenceNamesRequest request)
        {
            return new GetTakeOffReferenceNamesResponse
            {
                TakeOffReferenceNames = _matrixQueryDomainService
                    .GetTakeOffReferenceName(_currentContext.ProjectId, request.MatrixItemIdentifiers).ToList()
            };
        }
    }
}
