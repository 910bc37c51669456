/*
 * Exposes code-set and code-allocation commands as a web service. Every public method takes a
 * request contract, picks out its fields and hands a lambda to the base class's ExecuteWork, whose
 * result is returned as the typed response. Each lambda reads the project id from the injected
 * current context and forwards it, with the request data, to one domain service chosen by the kind
 * of change: code creation, deletion, reinsert or paste, code updates, or allocation updates for
 * resources, direct and overhead cost schedules, cost estimate lines and matrix templates. The
 * constructor only stores the injected services, and no method here depends on another having been
 * called first.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public partial class CodeCommandService : CommandServiceBase, ICodeCommandService
    {
        /// <summary>
        /// Source of the project id passed first to every domain call. It is read inside each
        /// lambda, so the value used is whatever the context reports when the lambda executes, not
        /// when this service was constructed.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly ICodeCreationDomainService _codeCreationDomainService;
        private readonly ICodeReInsertDomainService _codeReInsertDomainService;
        private readonly ICodeUpdateDomainService _codeUpdateDomainService;
        private readonly ICodeDeletionDomainService _codeDeletionDomainService;
        private readonly IResourceCodeAllocationUpdateDomainService _resourceCodeAllocationDomainService;
        private readonly IDirectCostScheduleCodeAllocationUpdateDomainService _directCostScheduleCodeAllocationUpdateDomainService;
        private readonly IOverheadCostScheduleCodeAllocationUpdateDomainService _overheadCostScheduleCodeAllocationUpdateDomainService;
        /// <summary>
        /// Shared by all cost estimate line operations: group resource, direct schedule, direct
        /// schedule allocation types, overhead schedule and matrix template lines. The schedule and
        /// matrix template services handle item-level allocations instead.
        /// </summary>
        private readonly ICostEstimateCodeAllocationUpdateDomainService _costEstimateCodeAllocationUpdateDomainService;

        /// <summary>
        /// The unit-of-work factory and the lock manager go straight to CommandServiceBase and are
        /// not kept in this class. Every other dependency is stored for the command methods.
        /// </summary>
        public CodeCommandService(
            ICurrentContext currentContext,
            Func<IUnitOfWork> unitOfWorkFactory,
            ICodeCreationDomainService codeCreationDomainService,
            ICodeReInsertDomainService codeReInsertDomainService,
            ICodeUpdateDomainService codeUpdateDomainService,
            ICodeDeletionDomainService codeDeletionDomainService,
            IResourceCodeAllocationUpdateDomainService resourceCodeAllocationDomainService,
            IDirectCostScheduleCodeAllocationUpdateDomainService directCostScheduleCodeAllocationUpdateDomainService,
            IOverheadCostScheduleCodeAllocationUpdateDomainService overheadCostScheduleCodeAllocationUpdateDomainService,
            ICostEstimateCodeAllocationUpdateDomainService costEstimateCodeAllocationUpdateDomainService,
            IMatrixTemplateCodeAllocationUpdateDomainService matrixTemplateCodeAllocationDomainService,
            ILockManager lockManager)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _codeCreationDomainService = codeCreationDomainService;
            _codeReInsertDomainService = codeReInsertDomainService;
            _codeUpdateDomainService = codeUpdateDomainService;
            _codeDeletionDomainService = codeDeletionDomainService;
            _resourceCodeAllocationDomainService = resourceCodeAllocationDomainService;
            _directCostScheduleCodeAllocationUpdateDomainService = directCostScheduleCodeAllocationUpdateDomainService;
            _overheadCostScheduleCodeAllocationUpdateDomainService = overheadCostScheduleCodeAllocationUpdateDomainService;
            _costEstimateCodeAllocationUpdateDomainService = costEstimateCodeAllocationUpdateDomainService;
            // The matrix template allocation service is stored like the others and is used only by
            // UpdateMatrixTemplates.
            _matrixTemplateCodeAllocationDomainService = matrixTemplateCodeAllocationDomainService;
        }

        /// <summary>
        /// Only CodeSetId and ParentId are forwarded, so every other property of the new code is
        /// decided inside the creation service.
        /// </summary>
        public AddCodeResponse AddCode(AddCodeRequest request)
            => ExecuteWork(() => _codeCreationDomainService.AddCode(_currentContext.ProjectId, request.CodeSetId, request.ParentId));

        /// <summary>
        /// RemoveCodeAllocations further down takes the same CodeSetId and CodesToRemove fields but
        /// routes them to the update service, so the two requests reach different domain
        /// operations.
        /// </summary>
        public RemoveCodesResponse RemoveCodes(RemoveCodesRequest request)
            => ExecuteWork(() => _codeDeletionDomainService.RemoveCodes(_currentContext.ProjectId, request.CodeSetId, request.CodesToRemove));

        /// <summary>
        /// Unlike PasteCodes, which uses the same reinsert service, this call also forwards the
        /// request's UndoableOperationId with the items to insert.
        /// </summary>
        public ReinsertCodesResponse ReInsertCodes(ReinsertCodesRequest request)
            => ExecuteWork(() => _codeReInsertDomainService.ReInsertCodeItems(_currentContext.ProjectId, request.CodeSetId, request.CodesToInsert, request.UndoableOperationId));

        /// <summary>
        /// Paste passes only the code set and the codes to paste, with no undo operation id.
        /// </summary>
        public PasteCodesResponse PasteCodes(PasteCodesRequest request)
            => ExecuteWork(() => _codeReInsertDomainService.PasteCodes(_currentContext.ProjectId, request.CodeSetId, request.CodesToPaste));

        /// <summary>
        /// Resource-level code allocations go to the resource allocation service. Resource cost
        /// estimate lines go through UpdateGroupResourceCostEstimateAllocations and the cost
        /// estimate service.
        /// </summary>
        public UpdateResourcesResponse UpdateResources(UpdateResourceCodeAllocationsRequest request)
            => ExecuteWork(() => _resourceCodeAllocationDomainService.Update(_currentContext.ProjectId, request.UpdateResourceCodeAllocationRequests));

        /// <summary>
        /// Group resource cost estimate lines are updated by the cost estimate service, not by the
        /// resource allocation service used in UpdateResources.
        /// </summary>
        public UpdateGroupResourceCostEstimateAllocationsResponse UpdateGroupResourceCostEstimateAllocations(UpdateGroupResourceCostEstimateAllocationsRequest request)
            => ExecuteWork(() => _costEstimateCodeAllocationUpdateDomainService.UpdateGroupResourceCostEstimateLineCodeAllocation(_currentContext.ProjectId, request.UpdateResourceCostEstimateLineCodeAllocationRequests));

        public UpdateDirectScheduleCostEstimateLinesResponse UpdateDirectScheduleCostEstimateLines(UpdateDirectScheduleCostEstimateLineAllocationsRequest request)
            => ExecuteWork(() => _costEstimateCodeAllocationUpdateDomainService.UpdateDirectScheduleCostEstimateLineCodeAllocation(_currentContext.ProjectId, request.UpdateDirectScheduleCostEstimateLineAllocationsRequests));

        /// <summary>
        /// These allocation types belong to direct schedule cost estimate lines.
        /// UpdateDirectScheduleItemAllocationTypes changes the types on direct schedule items
        /// through a different service.
        /// </summary>
        public UpdateDirectScheduleCostEstimateLineAllocationTypesResponse UpdateDirectScheduleCostEstimateLineAllocationTypes(UpdateDirectScheduleCostEstimateLineAllocationTypesRequest request)
            => ExecuteWork(() => _costEstimateCodeAllocationUpdateDomainService.UpdateDirectScheduleCostEstimateLineCodeAllocationTypes(_currentContext.ProjectId, request.UpdateDirectScheduleCostEstimateLineAllocationTypesRequests));

        public UpdateOverheadScheduleCostEstimateLinesResponse UpdateOverheadScheduleCostEstimateLines(UpdateOverheadScheduleCostEstimateLineAllocationsRequest request)
            => ExecuteWork(() => _costEstimateCodeAllocationUpdateDomainService.UpdateOverheadScheduleCostEstimateLineCodeAllocation(_currentContext.ProjectId, request.UpdateOverheadScheduleCostEstimateLineAllocationsRequests));

        /// <summary>
        /// Template-level allocations use the matrix template service. Template cost estimate lines
        /// go through UpdateMatrixTemplateCostEstimateAllocations and the cost estimate service.
        /// </summary>
        public UpdateMatrixTemplatesResponse UpdateMatrixTemplates(UpdateMatrixTemplateCodeAllocationsRequest request)
            => ExecuteWork(() => _matrixTemplateCodeAllocationDomainService.Update(_currentContext.ProjectId, request.UpdateMatrixTemplateCodeAllocationRequests));

        public UpdateMatrixTemplateCostEstimateLinesResponse UpdateMatrixTemplateCostEstimateAllocations(UpdateMatrixTemplateCostEstimateLineAllocationsRequest request)
            => ExecuteWork(() => _costEstimateCodeAllocationUpdateDomainService.UpdateMatrixTemplateCostEstimateLineCodeAllocation(_currentContext.ProjectId, request.UpdateMatrixTemplateCostEstimateLineCodeAllocationRequests));

        /// <summary>
        /// The direct cost schedule service receives the add, remove, reinsert, percentage, type
        /// and replace requests for direct schedule item allocations, each through its own method.
        /// </summary>
        public AddDirectCostScheduleItemAllocationsResponse AddDirectCostScheduleItemAllocations(AddDirectCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _directCostScheduleCodeAllocationUpdateDomainService.AddAllocations(_currentContext.ProjectId, request.DirectCostScheduleItemAllocations));

        public RemoveDirectCostScheduleItemAllocationsResponse RemoveDirectCostScheduleItemAllocations(RemoveDirectCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _directCostScheduleCodeAllocationUpdateDomainService.RemoveAllocations(_currentContext.ProjectId, request.RemoveDirectScheduleAllocations));

        /// <summary>
        /// Reinsertion here forwards only the allocations from the request, with no undo operation
        /// id, unlike ReInsertCodes.
        /// </summary>
        public ReInsertDirectCostScheduleItemAllocationsResponse ReInsertDirectCostScheduleItemAllocations(ReInsertDirectCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _directCostScheduleCodeAllocationUpdateDomainService.ReInsertAllocations(_currentContext.ProjectId, request.ReInsertDirectCostScheduleItemAllocations));

        /// <summary>
        /// Percentages and types for direct schedule items are updated by separate calls, so a
        /// request carries only one of the two kinds of change.
        /// </summary>
        public UpdateDirectScheduleItemAllocationPercentagesResponse UpdateDirectScheduleItemAllocationPercentages(UpdateDirectScheduleItemAllocationPercentagesRequest request)
            => ExecuteWork(() => _directCostScheduleCodeAllocationUpdateDomainService.UpdateAllocationPercentages(_currentContext.ProjectId, request.AllocationPercentages));

        public UpdateDirectScheduleItemAllocationTypesResponse UpdateDirectScheduleItemAllocationTypes(UpdateDirectScheduleItemAllocationTypesRequest request)
            => ExecuteWork(() => _directCostScheduleCodeAllocationUpdateDomainService.UpdateAllocationTypes(_currentContext.ProjectId, request.AllocationTypes));

        public AddOverheadCostScheduleItemAllocationsResponse AddOverheadCostScheduleItemAllocations(AddOverheadCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _overheadCostScheduleCodeAllocationUpdateDomainService.AddAllocations(_currentContext.ProjectId, request.Allocations));

        public RemoveOverheadCostScheduleItemAllocationsResponse RemoveOverheadCostScheduleItemAllocations(RemoveOverheadCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _overheadCostScheduleCodeAllocationUpdateDomainService.RemoveAllocations(_currentContext.ProjectId, request.AllocationsToRemove));

        /// <summary>
        /// The overhead service's method is InsertAllocations, not ReInsertAllocations as on the
        /// direct service, and it receives the list from AllocationsToReinsert.
        /// </summary>
        public ReInsertOverheadCostScheduleItemAllocationsResponse ReInsertOverheadCostScheduleItemAllocations(ReInsertOverheadCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _overheadCostScheduleCodeAllocationUpdateDomainService.InsertAllocations(_currentContext.ProjectId, request.AllocationsToReinsert));

        /// <summary>
        /// Despite the general endpoint name, only percentages are forwarded, via UpdatePercentages
        /// with AllocatedPercentages.
        /// </summary>
        public UpdateOverheadScheduleItemAllocationsResponse UpdateOverheadScheduleItemAllocations(UpdateOverheadScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _overheadCostScheduleCodeAllocationUpdateDomainService.UpdatePercentages(_currentContext.ProjectId, request.AllocatedPercentages));

        /// <summary>
        /// The response type is qualified through the Dtos namespace. Along with the parent-id
        /// requests, the request's UndoableOperationId is passed on.
        /// </summary>
        public Dtos.ParentIdUpdateResponse UpdateParentIds(UpdateParentIdsRequest request)
            => ExecuteWork(() => _codeUpdateDomainService.UpdateParentIds(_currentContext.ProjectId, request.UpdateCodeParentIdRequest, request.UndoableOperationId));

        public UpdateDescriptionsResponse UpdateDescriptions(UpdateDescriptionsRequest request)
            => ExecuteWork(() => _codeUpdateDomainService.UpdateDescriptions(_currentContext.ProjectId, request.Requests));

        public UpdateNamesResponse UpdateNames(UpdateNamesRequest request)
            => ExecuteWork(() => _codeUpdateDomainService.UpdateNames(_currentContext.ProjectId, request.Requests));

        /// <summary>
        /// The explicit cast runs when the lambda executes. If the runtime type of request.Requests
        /// does not implement IReadOnlyCollection of UpdateCodeLookupValueRequestDto, it throws
        /// InvalidCastException before the domain service is reached.
        /// </summary>
        public UpdateLookupValuesResponse UpdateLookupValues(UpdateLookupValuesRequest request)
            => ExecuteWork(() => _codeUpdateDomainService.UpdateLookupValues(_currentContext.ProjectId, (IReadOnlyCollection<UpdateCodeLookupValueRequestDto>)request.Requests));

        /// <summary>
        /// Units and quantities, like names and descriptions, go to the code update service as a
        /// batch of requests for the current project.
        /// </summary>
        public UpdateUnitsResponse UpdateUnits(UpdateUnitsRequest request)
            => ExecuteWork(() => _codeUpdateDomainService.UpdateUnits(_currentContext.ProjectId, request.Requests));

        public UpdateQuantitiesResponse UpdateQuantities(UpdateQuantityRequest request)
            => ExecuteWork(() => _codeUpdateDomainService.UpdateQuantities(_currentContext.ProjectId, request.Requests));

        /// <summary>
        /// Replacement of direct schedule item allocations is handled by the direct schedule
        /// service, separately from its add and remove calls.
        /// </summary>
        public ReplaceDirectCostScheduleItemAllocationsResponse ReplaceDirectCostScheduleItemAllocations(ReplaceDirectCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _directCostScheduleCodeAllocationUpdateDomainService.ReplaceAllocations(_currentContext.ProjectId, request.Requests));

        /// <summary>
        /// The overhead counterpart reads ReplaceAllocations from the request and goes to the
        /// overhead schedule service.
        /// </summary>
        public ReplaceOverheadCostScheduleItemAllocationsResponse ReplaceOverheadCostScheduleItemAllocations(ReplaceOverheadCostScheduleItemAllocationsRequest request)
            => ExecuteWork(() => _overheadCostScheduleCodeAllocationUpdateDomainService.ReplaceAllocations(_currentContext.ProjectId, request.ReplaceAllocations));

        /// <summary>
        /// Routed to the code update service rather than the deletion service, with the same
        /// CodeSetId and CodesToRemove fields that RemoveCodes uses.
        /// </summary>
        public RemoveCodeAllocationsResponse RemoveCodeAllocations(RemoveCodeAllocationsRequest request)
            => ExecuteWork(() => _codeUpdateDomainService.RemoveCodeAllocations(_currentContext.ProjectId, request.CodeSetId, request.CodesToRemove));

        /// <summary>
        /// Only the project id and UndoableOperationId are forwarded, with no code set id, so which
        /// allocations are restored depends on that id alone. The request type here is named
        /// RestoreCodeAllocations, without the Request suffix used elsewhere.
        /// </summary>
        public RestoreCodeAllocationsResponse RestoreCodeAllocations(RestoreCodeAllocations request)
            => ExecuteWork(() => _codeUpdateDomainService.RestoreCodeAllocations(_currentContext.ProjectId, request.UndoableOperationId));
    }
}
