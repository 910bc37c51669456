/*
 * Answers code-set queries by wrapping each request with _currentContext in a RequestBase and
 * forwarding it to the code-set query domain service. GetCodeSets goes to GetAllForProject, and
 * the allocation lookup goes to GetCodeSetClipboardModel. Only the allocation lookup first
 * overwrites request.ProjectId with the context's project.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class CodeSetQueryService : ICodeSetQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ICodeSetQueryDomainService _codeSetQueryDomainService;

        public CodeSetQueryService(
            ICurrentContext currentContext,
            ICodeSetQueryDomainService codeSetQueryDomainService)
        {
            _currentContext = currentContext;
            _codeSetQueryDomainService = codeSetQueryDomainService;
        }

        public GetCodeSetsResponse GetCodeSets(GetAllCodeSetsRequest request)
        {
            // The request is forwarded as received, so the domain service gets the project through
            // the wrapped context.
            return _codeSetQueryDomainService.GetAllForProject(new RequestBase<GetAllCodeSetsRequest>(request, _currentContext));
        }

        public GetCodeSetResponse GetCodeSet(GetCodeSetRequest request)
        {
            // The request is forwarded unchanged, with no ProjectId overwrite.
            return _codeSetQueryDomainService.GetCodeSet(new RequestBase<GetCodeSetRequest>(request, _currentContext));
        }

        public GetCodeSetAllocationsForCostEstimateLinesResponse GetCodeSetAllocationsForCostEstimateLines(GetCodeSetAllocationsForCostEstimateLinesRequest request)
        {
            // The context's project replaces any client-sent ProjectId before the allocations for
            // the cost estimate lines are built.
            request.ProjectId = _currentContext.ProjectId;
            return _codeSetQueryDomainService.GetCodeSetClipboardModel(new RequestBase<GetCodeSetAllocationsForCostEstimateLinesRequest>(request, _currentContext));
        }


    }
}
