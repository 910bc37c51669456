/*
 * Declares builders of allocation DTOs for codes, with one method per kind of target a code is
 * allocated to. The targets are resources, direct and overhead schedule items, group resource cost
 * estimate lines, direct and overhead schedule cost estimate lines, matrices and matrix template
 * cost estimate lines. Several kinds come in pairs: an ICode[] overload that returns an array, and
 * a single-ICode overload that returns one DTO.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICodeAllocationDtoDomainService
{
    ResourceCodeAllocationDto[] GetResourceAllocations(ICode[] codes);

    CodeDirectScheduleItemAllocationsDto[] GetDirectCostScheduleItemAllocations(ICode[] codes);

    CodeDirectScheduleItemAllocationsDto
        GetDirectCostScheduleItemAllocations(ICode codes);

    OverheadCostScheduleItemAllocationsForCodeDto[] GetOverheadCostScheduleItemAllocations(ICode[] codes);

    GroupResourceCostEstimateLineAllocationsForCodeDto[] GetGroupResourceCostEstimateLineAllocations(ICode[] codes);

    DirectScheduleCostEstimateLineAllocationsForCodeDto[] GetDirectScheduleCostEstimateLineAllocations(ICode[] codes);

    DirectScheduleCostEstimateLineAllocationsForCodeDto GetDirectScheduleCostEstimateLineAllocations(ICode code);

    /// <summary>
    /// Returns the general ScheduleCostEstimateLineAllocationsForCodeDto type rather than a
    /// direct-specific one, and has no single-code overload.
    /// </summary>
    ScheduleCostEstimateLineAllocationsForCodeDto[] GetOverheadScheduleCostEstimateLineAllocations(ICode[] codes);

    MatrixCodeAllocationsDto[] GetMatrixCodeAllocations(ICode[] codes);
    MatrixCodeAllocationsDto GetMatrixCodeAllocations(ICode code);

    CostEstimateLineAllocationsForCodeDto[] GetMatrixTemplateCostEstimateLineAllocations(ICode[] codes);
    CostEstimateLineAllocationsForCodeDto GetMatrixTemplateCostEstimateLineAllocations(ICode code);
}
