/*
 * Builds a full CodeDto from a code and the id of the code set it belongs to. The code's identity
 * fields and resource ids are copied straight across. Four allocation parts come from the injected
 * allocation service, and the other dictionaries are copied here. Usage, escalation and income
 * fields are set to new empty dictionaries or DTOs.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.Codes.NestedCollectionDtos;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Create CodeDtos from ICodes.
    /// </summary>
    public class CodeDtoDomainService : DomainService, ICodeDtoDomainService
    {
        /// <summary>
        /// The allocation service supplies the direct schedule item, direct estimate line, matrix
        /// and matrix estimate line parts of each DTO.
        /// </summary>
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public CodeDtoDomainService(
            ICodeAllocationDtoDomainService codeAllocationDtoDomainService)
        {
            _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        public CodeDto ToDto(Guid codeSetId, ICode code)
        {
            // An empty Id always gives Standard, even if IsMisallocationCode is true; otherwise
            // the flag chooses Misallocation or Standard. Example: Id empty, flag true, gives
            // Standard; Id set, flag true, gives Misallocation.
            var codeType = code.Id == Guid.Empty
                ? CodeType.Standard : code.IsMisallocationCode
                ? CodeType.Misallocation
                : CodeType.Standard;

            // Overhead estimate lines use LineAllocationsDto, the same wrapper as group resource
            // lines. The calculated fields start as empty collections rather than null, so readers
            // can enumerate them at once.
            var dto = new CodeDto
            {
                Id = code.Id,
                CodeSetId = codeSetId,
                ParentId = code.ParentId,
                Name = code.Name,
                Description = code.Description,
                Quantity = code.Quantity,
                Unit = code.Unit,
                LookupValue = code.LookupValue,

                AllocatedResourceIds = code.ResourceIds.ToList(),

                DirectScheduleItemAllocations = _codeAllocationDtoDomainService
                .GetDirectCostScheduleItemAllocations(code),

                AllocatedOverheadCostScheduleItems = code.OverheadCostScheduleItems.ToDictionary(k => k.Key, v => v.Value),

                GroupResourceCostEstimateLineAllocations = code.GroupResourceCostEstimateLines.ToDictionary(k => k.Key, v => new LineAllocationsDto(v.Value)),

                DirectScheduleCostEstimateLineAllocations = _codeAllocationDtoDomainService
                .GetDirectScheduleCostEstimateLineAllocations(code),

                OverheadScheduleCostEstimateLineAllocations = code.OverheadCostScheduleCostEstimateLines.ToDictionary(k => k.Key, v => new LineAllocationsDto(v.Value)),

                MatrixTemplateAllocations = _codeAllocationDtoDomainService
                .GetMatrixCodeAllocations(code),

                MatrixTemplateCostEstimateLineAllocations = _codeAllocationDtoDomainService
                .GetMatrixTemplateCostEstimateLineAllocations(code),

                ResourceTypeAmountAllocated = new Dictionary<ResourceType, decimal>(),
                EscalationTotalPerResourceType = new Dictionary<ResourceType, decimal>(),
                ResourceUsage = new ResourceUsageDto(),
                CarbonFactorUsage = new Dictionary<Guid, decimal>(),
                ResourceUsagePerScheduleItem = new Dictionary<Guid, ResourceUsageDto>(),
                IncomePerScheduleItem = new Dictionary<Guid, decimal>(),

                CodeType = codeType
            };

            return dto;
        }

        /// <summary>
        /// ToArray runs ToDto for every code right away, not on later enumeration, and all DTOs
        /// share the given codeSetId.
        /// </summary>
        public IEnumerable<CodeDto> ToDtos(Guid codeSetId, IEnumerable<ICode> codes)
        {
            return codes.Select(i => ToDto(codeSetId, i)).ToArray();
        }
    }
}
