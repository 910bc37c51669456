/*
 * Reads a project's code sets in several shapes. It returns a plain DTO array, request-wrapped
 * responses for one code set or all of them, and an overload taking an internal request DTO. It
 * also returns code-set allocations for cost estimate lines.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface ICodeSetQueryDomainService
    {
        CodeSetDto[] GetAllCodeSetDtosForProject(Guid projectId);
        GetCodeSetsResponse GetAllForProject(RequestBase<GetAllCodeSetsRequest> request);
        GetCodeSetResponse GetCodeSet(RequestBase<GetCodeSetRequest> request);
        GetCodeSetsResponse GetCodeSets(GetCodeSetsRequestInternalDto request);
        GetCodeSetAllocationsForCostEstimateLinesResponse GetCodeSetClipboardModel(RequestBase<GetCodeSetAllocationsForCostEstimateLinesRequest> request);
    }
}
