/*
 * Changes which code in a project's code sets each cost estimate line is allocated to, for four
 * kinds of line: group resource lines, direct schedule lines, overhead schedule lines and matrix
 * template lines; it can also change the allocation type of direct schedule lines. Each public
 * method loads the project's code sets for writing through the shared unit of work and applies its
 * requests one by one. Along the way it collects every touched code by code set id, then raises
 * one domain fact per code set. To move a line, a private helper detaches the line from whichever
 * code in the same code set holds it now. The helper also tells the caller whether the requested
 * code still needs the line added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.JobpacExport;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class CostEstimateCodeAllocationUpdateDomainService : DomainServiceThatWritesAggregates, ICostEstimateCodeAllocationUpdateDomainService
    {
        /// <summary>
        /// Source of the project's code sets. Every public method reads them through GetForWrite
        /// with the inherited UnitOfWork, so changes made here belong to that unit of work.
        /// </summary>
        private readonly ICodeSetRepository _codeSetRepository;

        /// <summary>
        /// The unit of work goes to the base class, which exposes it as UnitOfWork for the
        /// repository calls below.
        /// </summary>
        public CostEstimateCodeAllocationUpdateDomainService(ICodeSetRepository codeSetRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public UpdateGroupResourceCostEstimateAllocationsResponse UpdateGroupResourceCostEstimateLineCodeAllocation(Guid projectId, List<UpdateResourceEstimateLineCodeAllocationRequestDto> requests)
        {
            // Returns early with one error message for a null or empty list, before any code set
            // is loaded and without raising any fact.
            if (requests.IsNullOrEmpty()) return new UpdateGroupResourceCostEstimateAllocationsResponse() { ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "No Requests to action." } } };

            // Ordering by the negated flag puts clear requests first, since false sorts before
            // true, and OrderBy keeps the input order within each group. So a clear in the batch
            // cannot undo an assignment made by a later request in the same batch.
            requests = requests.OrderBy(r => !r.ClearAllocation).ToList();

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var codesToNotifyByCodeSetId = new Dictionary<Guid, List<ICode>>();
            foreach (var request in requests)
            {
                // The context string names the request type, so it reads "in
                // UpdateResourceEstimateLineCodeAllocationRequestDto".
                var codeSet = codeSets.GetCodeSet(request.CodeSetId, true, "in " + request.GetType().Name);
                var code = codeSet.GetCode(request.CodeId, true, "in " + request.GetType().Name);

                // The list is stored in the dictionary by reference. Adding to notifications here,
                // or inside the helper, updates the entry that is raised at the end.
                if (!codesToNotifyByCodeSetId.TryGetValue(request.CodeSetId, out var notifications))
                {
                    notifications = new List<ICode>();
                    codesToNotifyByCodeSetId.Add(request.CodeSetId, notifications);
                }
                // The requested code is recorded even when nothing on it changes, and a code can
                // appear more than once if several requests name it.
                notifications.Add(code);

                if (request.ClearAllocation)
                {
                    // A clear request only removes the line from the code it names. Any other code
                    // holding the same line is left alone.
                    code.RemoveGroupResourceCostEstimateLine(request.ResourceId, request.EstimateLineId);
                    continue;
                }

                // The helper returns false only when this code already holds the line, so the add
                // below is skipped and the line is not allocated twice. Otherwise the line is
                // free, or has just been taken from its previous code, and gets added here.
                var codeAllocationExists = TryRemoveGroupResourceCostEstimateLineCodeAllocation(request, codeSet, code, notifications);
                if (codeAllocationExists)
                {
                    code.AddGroupResourceCostEstimateLine(request.ResourceId, request.EstimateLineId);
                }
            }

            // Raises one fact per code set that had at least one request, carrying the project id,
            // the collected codes and the code set id.
            foreach (var notification in codesToNotifyByCodeSetId)
            {
                DomainFacts.Raise(new GroupResourceCostEstimateLineAllocationsUpdated(projectId, notification.Value.ToArray(), notification.Key));
            }

            // A success response carries no messages. Failures inside the loop are left to the
            // lookups and entity calls, which surface them to the caller.
            return new UpdateGroupResourceCostEstimateAllocationsResponse();
        }

        /// <summary>
        /// Works like the group resource update, keyed by the schedule parent id and estimate line
        /// id. A new allocation here also records the request's allocation type.
        /// </summary>
        public UpdateDirectScheduleCostEstimateLinesResponse UpdateDirectScheduleCostEstimateLineCodeAllocation(Guid projectId, List<UpdateScheduleEstimateLineCodeAllocationRequestDto> requests)
        {
            if (requests.IsNullOrEmpty()) return new UpdateDirectScheduleCostEstimateLinesResponse() { ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "No Requests to action." } } };

            // Clear requests run first, for the same reason as in the group resource update.
            requests = requests.OrderBy(r => !r.ClearAllocation).ToList();

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var codesToNotifyByCodeSetId = new Dictionary<Guid, List<ICode>>();
            foreach (var request in requests)
            {
                var codeSet = codeSets.GetCodeSet(request.CodeSetId, true, "in " + request.GetType().Name);
                var code = codeSet.GetCode(request.CodeId, true, "in " + request.GetType().Name);

                if (!codesToNotifyByCodeSetId.TryGetValue(request.CodeSetId, out var notifications))
                {
                    notifications = new List<ICode>();
                    codesToNotifyByCodeSetId.Add(request.CodeSetId, notifications);
                }
                notifications.Add(code);

                if (request.ClearAllocation)
                {
                    // Clearing removes the pair only from the code the request names.
                    code.RemoveDirectCostScheduleEstimateLine(request.ParentId, request.EstimateLineId);
                    continue;
                }

                var codeAllocationExists = TryRemoveDirectScheduleCostEstimateLineCodeAllocation(request, codeSet, code, notifications);
                if (codeAllocationExists)
                {
                    // The allocation type is fixed when the line is added. A line this code
                    // already holds keeps its current type, because the helper returns false and
                    // this add is skipped; use the allocation type update to change it.
                    code.AddDirectCostScheduleEstimateLine(new CodeDirectScheduleCostEstimateLineAllocation(request.ParentId, request.EstimateLineId, request.AllocationType));
                }
            }

            foreach (var notification in codesToNotifyByCodeSetId)
            {
                // Raises the same fact type that the allocation type update raises, one per code
                // set.
                DomainFacts.Raise(new DirectScheduleCostEstimateLineAllocationsUpdated(projectId, notification.Value.ToArray(), notification.Key));
            }

            return new UpdateDirectScheduleCostEstimateLinesResponse();
        }

        /// <summary>
        /// Changes only the allocation type of lines a code already holds. It never adds or removes
        /// allocations, so the requests are not sorted.
        /// </summary>
        public UpdateDirectScheduleCostEstimateLineAllocationTypesResponse UpdateDirectScheduleCostEstimateLineCodeAllocationTypes(Guid projectId, List<UpdateScheduleEstimateLineCodeAllocationTypeRequestDto> requests)
        {
            if (requests.IsNullOrEmpty()) return new UpdateDirectScheduleCostEstimateLineAllocationTypesResponse() { ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "No Requests to action." } } };

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var codesToNotifyByCodeSetId = new Dictionary<Guid, List<ICode>>();
            foreach (var allocationRequest in requests)
            {
                var code = codeSets
                    .GetCodeSet(allocationRequest.CodeSetId, true, "in " + allocationRequest.GetType().Name)
                    .GetCode(allocationRequest.CodeId, true, "in " + allocationRequest.GetType().Name);

                // The match is made on the named code's own lines by schedule item id and estimate
                // line id. If that code does not hold the line, nothing changes.
                var directScheduleCostEstimateLine = code.DirectCostScheduleCostEstimateLines
                    .FirstOrDefault(a => a.ScheduleItemId == allocationRequest.ParentId && a.EstimateLineId == allocationRequest.EstimateLineId);
                if (directScheduleCostEstimateLine != null)
                {
                    directScheduleCostEstimateLine.SetAllocationType(allocationRequest.AllocationType);
                }

                // The code is recorded even when no matching line was found, so a fact is still
                // raised for its code set.
                if (codesToNotifyByCodeSetId.ContainsKey(allocationRequest.CodeSetId))
                {
                    codesToNotifyByCodeSetId[allocationRequest.CodeSetId].Add(code);
                }
                else
                {
                    codesToNotifyByCodeSetId[allocationRequest.CodeSetId] = new List<ICode>() { code };
                }
            }

            foreach (var notification in codesToNotifyByCodeSetId)
            {
                DomainFacts.Raise(new DirectScheduleCostEstimateLineAllocationsUpdated(projectId, notification.Value.ToArray(), notification.Key));
            }

            return new UpdateDirectScheduleCostEstimateLineAllocationTypesResponse();
        }

        /// <summary>
        /// Same flow as the direct schedule update, but for overhead lines. An overhead allocation
        /// is added from the parent id and estimate line id alone, with no allocation type.
        /// </summary>
        public UpdateOverheadScheduleCostEstimateLinesResponse UpdateOverheadScheduleCostEstimateLineCodeAllocation(Guid projectId, List<UpdateScheduleEstimateLineCodeAllocationRequestDto> requests)
        {
            if (requests.IsNullOrEmpty()) return new UpdateOverheadScheduleCostEstimateLinesResponse() { ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "No Requests to action." } } };

            // Clear requests run first, so they cannot undo assignments made later in the batch.
            requests = requests.OrderBy(r => !r.ClearAllocation).ToList();

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var codesToNotifyByCodeSetId = new Dictionary<Guid, List<ICode>>();
            foreach (var request in requests)
            {
                var codeSet = codeSets.GetCodeSet(request.CodeSetId, true, "in " + request.GetType().Name);
                var code = codeSet.GetCode(request.CodeId, true, "in " + request.GetType().Name);

                if (!codesToNotifyByCodeSetId.TryGetValue(request.CodeSetId, out var notifications))
                {
                    notifications = new List<ICode>();
                    codesToNotifyByCodeSetId.Add(request.CodeSetId, notifications);
                }
                notifications.Add(code);

                if (request.ClearAllocation)
                {
                    // Clearing removes the overhead pair only from the named code.
                    code.RemoveOverheadCostScheduleEstimateLine(request.ParentId, request.EstimateLineId);
                    continue;
                }

                var codeAllocationExists = TryRemoveOverheadScheduleCostEstimateLineCodeAllocation(request, codeSet, code, notifications);
                if (codeAllocationExists)
                {
                    code.AddOverheadCostScheduleEstimateLine(request.ParentId, request.EstimateLineId);
                }
            }

            foreach (var notification in codesToNotifyByCodeSetId)
            {
                // Raises one overhead fact per code set touched by the batch.
                DomainFacts.Raise(new OverheadScheduleCostEstimateLineAllocationsUpdated(projectId, notification.Value.ToArray(), notification.Key));
            }

            return new UpdateOverheadScheduleCostEstimateLinesResponse();
        }

        /// <summary>
        /// Same flow as the other updates, but a matrix template line is identified by three ids:
        /// matrix id, matrix template id and estimate line id.
        /// </summary>
        public UpdateMatrixTemplateCostEstimateLinesResponse UpdateMatrixTemplateCostEstimateLineCodeAllocation(Guid projectId, List<UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto> requests)
        {
            if (requests.IsNullOrEmpty()) return new UpdateMatrixTemplateCostEstimateLinesResponse() { ErrorMessages = new List<ResponseMessage>() { new ResponseMessage() { ErrorMessage = "No Requests to action." } } };

            // Clear requests run first, matching the other allocation updates.
            requests = requests.OrderBy(r => !r.ClearAllocation).ToList();

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var codesToNotifyByCodeSetId = new Dictionary<Guid, List<ICode>>();
            foreach (var request in requests)
            {
                var codeSet = codeSets.GetCodeSet(request.CodeSetId, true, "in " + request.GetType().Name);
                var code = codeSet.GetCode(request.CodeId, true, "in " + request.GetType().Name);

                if (!codesToNotifyByCodeSetId.TryGetValue(request.CodeSetId, out var notifications))
                {
                    notifications = new List<ICode>();
                    codesToNotifyByCodeSetId.Add(request.CodeSetId, notifications);
                }
                notifications.Add(code);

                if (request.ClearAllocation)
                {
                    // All three ids must match for the line to be cleared from the named code.
                    code.RemoveMatrixTemplateCostScheduleEstimateLine(request.MatrixId, request.MatrixTemplateId, request.EstimateLineId);
                    continue;
                }

                var codeAllocationExists = TryRemoveMatrixTemplateCostEstimateLineCodeAllocation(request, codeSet, code, notifications);
                if (codeAllocationExists)
                {
                    // The new allocation is built from the same three ids that the helper used to
                    // look for an existing owner.
                    code.AddMatrixTemplateCostScheduleEstimateLine(new CodeMatrixTemplateCostEstimateLineAllocation(request.MatrixId, request.MatrixTemplateId, request.EstimateLineId));
                }
            }

            foreach (var notification in codesToNotifyByCodeSetId)
            {
                // Raises one matrix template fact per code set touched by the batch.
                DomainFacts.Raise(new MatrixTemplateCostEstimateLineAllocationsUpdated(projectId, notification.Value.ToArray(), notification.Key));
            }

            return new UpdateMatrixTemplateCostEstimateLinesResponse();
        }


        /// <summary>
        /// Looks up who currently holds the pair in the same code set and returns whether the
        /// caller should add it to code. No current holder gives true. The requested code as holder
        /// gives false. Another code as holder means the line is removed from that code, the code
        /// is added to the caller's list, and the result is true. For example, if the line sits on
        /// code A and the request names code B, A loses it, A is notified, and B then gains it.
        /// </summary>
        private static bool TryRemoveDirectScheduleCostEstimateLineCodeAllocation(UpdateScheduleEstimateLineCodeAllocationRequestDto allocationRequest, ICodeSet codeSet, ICode code, ICollection<ICode> codeNotifications)
        {
            // Only the first allocation found is considered. If more than one code held the pair,
            // the others would keep it.
            var existingScheduleEstimateLineAllocation = codeSet.GetDirectCostScheduleCostEstimateLineAllocations(allocationRequest.ParentId, allocationRequest.EstimateLineId)
                .FirstOrDefault();

            if (existingScheduleEstimateLineAllocation is null)
            {
                return true;
            }

            if (existingScheduleEstimateLineAllocation.Code.Id == code.Id)
            {
                return false;
            }

            existingScheduleEstimateLineAllocation.Code.RemoveDirectCostScheduleEstimateLine(allocationRequest.ParentId, allocationRequest.EstimateLineId);
            // The previous holder belongs to the same code set, because it was found through
            // codeSet, so it joins that code set's list and its fact.
            codeNotifications.Add(existingScheduleEstimateLineAllocation.Code);
            return true;
        }

        /// <summary>
        /// Same decision as the direct schedule helper, applied to overhead allocations found by
        /// parent id and estimate line id.
        /// </summary>
        private static bool TryRemoveOverheadScheduleCostEstimateLineCodeAllocation(UpdateScheduleEstimateLineCodeAllocationRequestDto allocationRequest, ICodeSet codeSet, ICode code, ICollection<ICode> codeNotifications)
        {
            var existingScheduleEstimateLineAllocation = codeSet.GetOverheadCostScheduleCostEstimateLineAllocations(allocationRequest.ParentId, allocationRequest.EstimateLineId)
                .FirstOrDefault();

            if (existingScheduleEstimateLineAllocation is null)
            {
                return true;
            }

            if (existingScheduleEstimateLineAllocation.Code.Id == code.Id)
            {
                return false;
            }

            // Taking the line off its previous code keeps the overhead line on at most one code
            // once the caller adds it.
            existingScheduleEstimateLineAllocation.Code.RemoveOverheadCostScheduleEstimateLine(allocationRequest.ParentId, allocationRequest.EstimateLineId);
            codeNotifications.Add(existingScheduleEstimateLineAllocation.Code);
            return true;
        }

        /// <summary>
        /// Same decision as the other helpers, for group resource allocations found by resource id
        /// and estimate line id.
        /// </summary>
        private static bool TryRemoveGroupResourceCostEstimateLineCodeAllocation(UpdateResourceEstimateLineCodeAllocationRequestDto allocationRequest, ICodeSet codeSet, ICode code, ICollection<ICode> codeNotifications)
        {
            var existingScheduleEstimateLineAllocation = codeSet.GetGroupResourceCostEstimateLineAllocations(allocationRequest.ResourceId, allocationRequest.EstimateLineId)
                .FirstOrDefault();

            if (existingScheduleEstimateLineAllocation is null)
            {
                return true;
            }

            if (existingScheduleEstimateLineAllocation.Code.Id == code.Id)
            {
                return false;
            }

            // The previous holder loses the line before the caller adds it to the requested code.
            // At no point do two codes in this code set hold it together.
            existingScheduleEstimateLineAllocation.Code.RemoveGroupResourceCostEstimateLine(allocationRequest.ResourceId, allocationRequest.EstimateLineId);
            codeNotifications.Add(existingScheduleEstimateLineAllocation.Code);
            return true;
        }

        /// <summary>
        /// Same decision for matrix template allocations, which are matched on matrix id, matrix
        /// template id and estimate line id together.
        /// </summary>
        private static bool TryRemoveMatrixTemplateCostEstimateLineCodeAllocation(UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto allocationRequest, ICodeSet codeSet, ICode code, ICollection<ICode> codeNotifications)
        {
            var existingScheduleEstimateLineAllocation = codeSet.GetMatrixTemplateCostScheduleCostEstimateLineAllocations(allocationRequest.MatrixId, allocationRequest.MatrixTemplateId, allocationRequest.EstimateLineId)
                .FirstOrDefault();

            if (existingScheduleEstimateLineAllocation is null)
            {
                return true;
            }

            if (existingScheduleEstimateLineAllocation.Code.Id == code.Id)
            {
                return false;
            }

            // The previous holder is cleared with the same three ids. A line under a different
            // matrix or template is left untouched.
            existingScheduleEstimateLineAllocation.Code.RemoveMatrixTemplateCostScheduleEstimateLine(allocationRequest.MatrixId, allocationRequest.MatrixTemplateId, allocationRequest.EstimateLineId);
            codeNotifications.Add(existingScheduleEstimateLineAllocation.Code);
            return true;
        }
    }
}
