/*
 * Converts domain codes into allocation DTOs, one DTO per code, each tagged with the code's Id and
 * holding a copied list or dictionary of one kind of allocation (resources, schedule items,
 * estimate lines, matrix templates). Most array overloads pass each code to a matching single-code
 * overload, which CodeDtoDomainService also calls directly when it builds a full CodeDto. Each
 * array overload returns an empty array when given null, keeps the input order and has one output
 * element per input code. The class keeps no state between calls.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.Codes.NestedCollectionDtos;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Create Dtos from an ICode and ICode arrays for allocation purposes e.g. for CodeDto.
    /// </summary>
    public class CodeAllocationDtoDomainService : DomainService, ICodeAllocationDtoDomainService
    {
        /// <summary>
        /// Each code gives one DTO whose resource list is a new list built from the code's
        /// ResourceIds, so later changes to the DTO list do not reach the code.
        /// </summary>
        public ResourceCodeAllocationDto[] GetResourceAllocations(ICode[] codes)
        {
            // A null array yields an empty array, never null, so callers can enumerate the result
            // without a check.
            if (codes == null) return Array.Empty<ResourceCodeAllocationDto>();

            return codes.Select(c => new ResourceCodeAllocationDto
            {
                CodeId = c.Id,
                AllocatedResourceIds = c.ResourceIds.ToList()
            }).ToArray();
        }

        public CodeDirectScheduleItemAllocationsDto[] GetDirectCostScheduleItemAllocations(ICode[] codes)
        {
            if (codes == null) return Array.Empty<CodeDirectScheduleItemAllocationsDto>();

            // Passes the single-code overload as a method group, so the array and single-code
            // results are always built the same way.
            return codes.Select(GetDirectCostScheduleItemAllocations).ToArray();
        }

        /// <summary>
        /// Copies each direct schedule item allocation field by field into a new list; no null
        /// check is made on code here, unlike the array overload.
        /// </summary>
        public CodeDirectScheduleItemAllocationsDto GetDirectCostScheduleItemAllocations(ICode code)
        {
            return new CodeDirectScheduleItemAllocationsDto
            {
                CodeId = code.Id,

                DirectScheduleItemAllocations = code.DirectScheduleItemAllocations
                    .Select(a => new CodeDirectScheduleItemAllocationDto
                    {
                        Id = a.Id,
                        AllocatedPercentage = a.AllocatedPercentage,
                        ScheduleItemId = a.ScheduleItemId,
                        AllocationType = a.AllocationType
                    })
                    .ToList()
            };
        }

        public OverheadCostScheduleItemAllocationsForCodeDto[] GetOverheadCostScheduleItemAllocations(ICode[] codes)
        {
            if (codes == null) return Array.Empty<OverheadCostScheduleItemAllocationsForCodeDto>();

            // ToDictionary builds a new dictionary from the key/value pairs; it throws if the
            // source yields the same key twice.
            return codes.Select(c => new OverheadCostScheduleItemAllocationsForCodeDto
            {
                CodeId = c.Id,
                AllocatedScheduleItems = c.OverheadCostScheduleItems.ToDictionary(a => a.Key, a => a.Value)
            }).ToArray();
        }

        public GroupResourceCostEstimateLineAllocationsForCodeDto[] GetGroupResourceCostEstimateLineAllocations(ICode[] codes)
        {
            if (codes == null) return Array.Empty<GroupResourceCostEstimateLineAllocationsForCodeDto>();

            // Each value is wrapped in a new LineAllocationsDto, keyed the same as in the code's
            // GroupResourceCostEstimateLines.
            return codes.Select(c => new GroupResourceCostEstimateLineAllocationsForCodeDto
            {
                CodeId = c.Id,
                AllocatedGroupResourceCostEstimateLines = c.GroupResourceCostEstimateLines.ToDictionary(grc => grc.Key, grc => new LineAllocationsDto(grc.Value))
            }).ToArray();
        }

        public DirectScheduleCostEstimateLineAllocationsForCodeDto[] GetDirectScheduleCostEstimateLineAllocations(ICode[] codes)
        {
            if (codes == null) return Array.Empty<DirectScheduleCostEstimateLineAllocationsForCodeDto>();

            // Uses the single-code overload for every element, in order.
            return codes.Select(GetDirectScheduleCostEstimateLineAllocations).ToArray();
        }

        /// <summary>
        /// Copies the schedule item id, estimate line id and allocation type of each direct
        /// estimate line; other members of the source items are not carried over.
        /// </summary>
        public DirectScheduleCostEstimateLineAllocationsForCodeDto GetDirectScheduleCostEstimateLineAllocations(ICode code)
        {
            return new DirectScheduleCostEstimateLineAllocationsForCodeDto
            {
                CodeId = code.Id,
                AllocatedScheduleCostEstimateLines = code.DirectCostScheduleCostEstimateLines.Select(a => new DirectScheduleCostEstimateLineAllocationForCodeDto
                {
                    ScheduleItemId = a.ScheduleItemId,
                    EstimateLineId = a.EstimateLineId,
                    AllocationType = a.AllocationType

                }).ToList()
            };
        }

        public ScheduleCostEstimateLineAllocationsForCodeDto[] GetOverheadScheduleCostEstimateLineAllocations(ICode[] codes)
        {
            // A non-null array is mapped here, with each value wrapped in
            // AllocatedCostScheduleLinesDto.
            if (codes != null)
            {
                return codes.Select(c => new ScheduleCostEstimateLineAllocationsForCodeDto
                {
                    CodeId = c.Id,
                    AllocatedScheduleCostEstimateLines = c.OverheadCostScheduleCostEstimateLines.ToDictionary(oc => oc.Key, oc => new AllocatedCostScheduleLinesDto(oc.Value))
                }).ToArray();
            }

            // A null array gives a new zero-length array, which enumerates the same as Array.Empty
            // in the other overloads.
            return new ScheduleCostEstimateLineAllocationsForCodeDto[] { };
        }

        public MatrixCodeAllocationsDto[] GetMatrixCodeAllocations(ICode[] codes)
        {
            if (codes == null) return Array.Empty<MatrixCodeAllocationsDto>();

            return codes.Select(GetMatrixCodeAllocations).ToArray();
        }

        /// <summary>
        /// The code Id and the list of matrix allocations go to the MatrixCodeAllocationsDto
        /// constructor rather than to property initialisers.
        /// </summary>
        public MatrixCodeAllocationsDto GetMatrixCodeAllocations(ICode code)
        {
            // Builds the list with Select and ToList; MatrixTemplateIds is assigned as given,
            // without a further copy.
            return new MatrixCodeAllocationsDto(
                code.Id,
                code.MatrixTemplateAllocations
               .Select(a => new MatrixTemplateCodeAllocationsDto
               {
                   MatrixId = a.MatrixId,
                   MatrixTemplateIds = a.MatrixTemplateIds
               })
               .ToList());
        }

        public CostEstimateLineAllocationsForCodeDto[] GetMatrixTemplateCostEstimateLineAllocations(ICode[] codes)
        {
            if (codes == null) return Array.Empty<CostEstimateLineAllocationsForCodeDto>();

            return codes.Select(GetMatrixTemplateCostEstimateLineAllocations).ToArray();
        }

        /// <summary>
        /// Each matrix template estimate line becomes one DTO built from its matrix id, template id
        /// and estimate line id, in source order.
        /// </summary>
        public CostEstimateLineAllocationsForCodeDto GetMatrixTemplateCostEstimateLineAllocations(ICode code)
        {
            return new CostEstimateLineAllocationsForCodeDto(
                code.Id,
                code.MatrixTemplateCostEstimateLines
               .Select(a => new MatrixTemplateCostEstimateLineAllocationForCodeDto(a.MatrixId, a.MatrixTemplateId, a.EstimateLineId))
               .ToList());
        }
    }   
}
