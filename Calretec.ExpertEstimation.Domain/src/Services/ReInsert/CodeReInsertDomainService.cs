/*
 * Converts codes into CodeDto snapshots and turns such DTOs back into reinsert models that a code
 * set uses to recreate its codes. ToReInsertModel builds the snapshot from a code's own fields,
 * with four of the allocation kinds supplied by the allocation DTO service. ReInsertCodeItems and
 * PasteCodes both pass through the private ReInsertCodes, which maps the DTOs and hands them to
 * the code set loaded for write through the unit of work, then they raise their own domain fact.
 * Only ReInsertCodeItems can also undo an undoable operation, and it does so after the codes are
 * back and the fact is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.Codes.NestedCollectionDtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;
using Serilog;
using ICodeAllocationDtoDomainService =
    Calretec.ExpertEstimation.Domain.Services.Dtos.ICodeAllocationDtoDomainService;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    /// <summary>
    /// Writes go through the base class's UnitOfWork, which is also passed to the repository when
    /// the code set is loaded for write.
    /// </summary>
    public class CodeReInsertDomainService : DomainServiceThatWritesAggregates, ICodeReInsertDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository; private readonly IUndoableOperationManager _undoableOperationManager;
        private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

        public CodeReInsertDomainService(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository, IUndoableOperationManager undoableOperationManager, ICodeAllocationDtoDomainService codeAllocationDtoDomainService) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository; _undoableOperationManager = undoableOperationManager; _codeAllocationDtoDomainService = codeAllocationDtoDomainService;
        }

        /// <summary>
        /// Collections are read into new lists and dictionaries, so the DTO's containers are
        /// separate from the code's. The group resource and overhead schedule cost estimate line
        /// maps wrap each value in a LineAllocationsDto; the other allocation kinds come from the
        /// allocation DTO service.
        /// </summary>
        public CodeDto ToReInsertModel(ICode code, Guid codeSetId)
        {
            var codeDto = new CodeDto
            {
                CodeSetId = codeSetId, ParentId = code.ParentId, Description = code.Description, Id = code.Id, Name = code.Name,
                LookupValue = code.LookupValue, Quantity = code.Quantity, Unit = code.Unit,
                AllocatedResourceIds = code.ResourceIds.ToList(),
                DirectScheduleItemAllocations = _codeAllocationDtoDomainService.GetDirectCostScheduleItemAllocations(code),
                AllocatedOverheadCostScheduleItems = code.OverheadCostScheduleItems.ToDictionary(k => k.Key, v => v.Value),
                GroupResourceCostEstimateLineAllocations = code.GroupResourceCostEstimateLines.ToDictionary(k => k.Key, v => new LineAllocationsDto(v.Value)),
                DirectScheduleCostEstimateLineAllocations = _codeAllocationDtoDomainService.GetDirectScheduleCostEstimateLineAllocations(code),
                OverheadScheduleCostEstimateLineAllocations = code.OverheadCostScheduleCostEstimateLines.ToDictionary(k => k.Key, v => new LineAllocationsDto(v.Value)),
                MatrixTemplateAllocations = _codeAllocationDtoDomainService.GetMatrixCodeAllocations(code),
                MatrixTemplateCostEstimateLineAllocations = _codeAllocationDtoDomainService.GetMatrixTemplateCostEstimateLineAllocations(code)
            };

            return codeDto;
        }

        /// <summary>
        /// Every code gets the same code set id; an empty sequence yields an empty array.
        /// </summary>
        public CodeDto[] ToReInsertModels(IEnumerable<ICode> codes, Guid codeSetId)
        {
            return codes.Select(code => ToReInsertModel(code, codeSetId)).ToArray();
        }

        public ReinsertCodesResponse ReInsertCodeItems(Guid projectId, Guid codeSetId, List<CodeDto> codes, Guid? undoableOperationId)
        {
            // A null or empty list returns only an error message, before any code set is loaded,
            // any fact is raised or any undo is run.
            if (codes.IsNullOrEmpty())
            {
                return new ReinsertCodesResponse { ErrorMessages = new List<ResponseMessage> { new() { ErrorMessage = $"No Codes to Reinsert." } } };
            }

            // SingleOrDefault throws if more than one code set has this id.
            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).Items.SingleOrDefault(c => c.Id == codeSetId);
            // Materialised once so the raised fact and the returned id list read the same array of
            // reinserted codes.
            var reinsertedItems = ReInsertCodes(codeSet, codes).ToArray();

            DomainFacts.Raise(new CodesReInserted(projectId, reinsertedItems, codeSetId));

            // The undo runs after the reinsert and the fact, and only when an id is supplied; the
            // code set service passes null here.
            if (undoableOperationId.HasValue)
            {
                _undoableOperationManager.Undo(undoableOperationId.Value);
            }

            return new ReinsertCodesResponse { ReinsertedCodeIds = reinsertedItems.Select(s => s.Id).ToList() };
        }

        /// <summary>
        /// Follows the same path as ReInsertCodeItems but raises CodesPasted and never undoes
        /// anything.
        /// </summary>
        public PasteCodesResponse PasteCodes(Guid projectId, Guid codeSetId, List<CodeDto> codes)
        {
            if (codes.IsNullOrEmpty())
            {
                return new PasteCodesResponse { ErrorMessages = new List<ResponseMessage> { new() { ErrorMessage = $"No Codes to Paste." } } };
            }

            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).Items.SingleOrDefault(c => c.Id == codeSetId);
            var pastedItems = ReInsertCodes(codeSet, codes).ToArray();

            DomainFacts.Raise(new CodesPasted(projectId, pastedItems, codeSetId));

            return new PasteCodesResponse { PastedCodeIds = pastedItems.Select(s => s.Id).ToList() };
        }

        /// <summary>
        /// Each DTO's nested allocation wrappers are dereferenced directly, so they must be present
        /// on every DTO. The whole array of models is built before the code set sees any of them.
        /// </summary>
        private IEnumerable<ICode> ReInsertCodes(ICodeSet codeSet, IEnumerable<CodeDto> codes)
        {
            // For matrix template cost estimate lines, OfType keeps only entries of
            // MatrixTemplateCostEstimateLineAllocationForCodeDto and drops entries of any other
            // type.
            var reInsertModels = codes.Select(codeDto => new CodeReInsertModel
            {
                Id = codeDto.Id,
                ParentId = codeDto.ParentId,
                Name = codeDto.Name,
                Description = codeDto.Description,
                LookUpValue = codeDto.LookupValue,
                Quantity = codeDto.Quantity,
                Unit = codeDto.Unit,
                ResourceIds = codeDto.AllocatedResourceIds,
                DirectScheduleItemAllocations = codeDto.DirectScheduleItemAllocations.DirectScheduleItemAllocations.Select(ToReInsertModel).ToList(),
                OverheadCostAllocations = codeDto.AllocatedOverheadCostScheduleItems,
                GroupResourceCostEstimateLineAllocations = codeDto.GroupResourceCostEstimateLineAllocations.ToDictionaryWithCapacity(item => item.Key, item => item.Value.Lines.ToList()),
                DirectScheduleCostEstimateLineAllocations = codeDto.DirectScheduleCostEstimateLineAllocations.AllocatedScheduleCostEstimateLines.Select(ToReInsertModel).ToList(),
                OverheadScheduleCostEstimateLineAllocations = codeDto.OverheadScheduleCostEstimateLineAllocations.ToDictionaryWithCapacity(item => item.Key, item => item.Value.Lines.ToList()),
                MatrixTemplateAllocations = codeDto.MatrixTemplateAllocations.MatrixTemplateCodeAllocationsDtos.Select(ToReInsertModel).ToList(),
                MatrixTemplateCostEstimateLineAllocations = codeDto.MatrixTemplateCostEstimateLineAllocations.AllocatedCostEstimateLines.OfType<MatrixTemplateCostEstimateLineAllocationForCodeDto>().Select(ToReInsertModel).ToList()
            }).ToArray();

            // The code set aggregate performs the actual recreation and returns the codes it
            // reinserted.
            return codeSet.ReInsertCodes(reInsertModels);
        }

        /// <summary>
        /// The ToReInsertModel overloads are chosen by the element type of each Select call in
        /// ReInsertCodes; this one keeps the allocation's own Id.
        /// </summary>
        private CodeDirectScheduleItemAllocationReInsertModel ToReInsertModel(CodeDirectScheduleItemAllocationDto allocation)
        {
            return new CodeDirectScheduleItemAllocationReInsertModel
            {
                Id = allocation.Id,
                ScheduleItemId = allocation.ScheduleItemId,
                AllocatedPercentage = allocation.AllocatedPercentage,
                AllocationType = allocation.AllocationType
            };
        }

        /// <summary>
        /// Unlike the schedule item overload, no Id is carried over, only the schedule item,
        /// estimate line and allocation type.
        /// </summary>
        private CodeDirectScheduleCostEstimateLineAllocationReInsertModel ToReInsertModel(DirectScheduleCostEstimateLineAllocationForCodeDto allocation)
        {
            return new CodeDirectScheduleCostEstimateLineAllocationReInsertModel
            {
                ScheduleItemId = allocation.ScheduleItemId,
                EstimateLineId = allocation.EstimateLineId,
                AllocationType = allocation.AllocationType
            };
        }

        /// <summary>
        /// The matrix template id collection is assigned as is, not copied into a new list.
        /// </summary>
        private MatrixCodeAllocationReInsertModel ToReInsertModel(MatrixTemplateCodeAllocationsDto allocation)
        {
            return new MatrixCodeAllocationReInsertModel
            {
                MatrixId = allocation.MatrixId,
                MatrixTemplateIds = allocation.MatrixTemplateIds
            };
        }

        /// <summary>
        /// Receives only the entries that passed the OfType filter in ReInsertCodes.
        /// </summary>
        private CodeMatrixTemplateCostEstimateLineAllocationReInsertModel ToReInsertModel(MatrixTemplateCostEstimateLineAllocationForCodeDto allocation)
        {
            return new CodeMatrixTemplateCostEstimateLineAllocationReInsertModel
            {
                MatrixId = allocation.MatrixId,
                MatrixTemplateId = allocation.MatrixTemplateId,
                EstimateLineId = allocation.EstimateLineId
            };
        }
    }
}
