/*
 * Edits how one project's cost codes are allocated to direct cost schedule items: it can add,
 * remove, re-insert, re-weight, re-type and replace allocations. Each public method loads the
 * project's code sets for writing through the shared unit of work and changes allocations on the
 * targeted codes. It then raises a domain fact naming the affected codes for each code set, and
 * returns a response holding a request that reverses the change. The undo payloads chain together:
 * AddAllocations and ReInsertAllocations return removal requests for RemoveAllocations, and
 * RemoveAllocations returns re-insert requests for ReInsertAllocations. The update and replace
 * methods return requests of their own input type. The direct cost schedule is only read, to check
 * that items may take allocations.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Exceptions.Spreading.Allocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

#endregion

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class DirectCostScheduleCodeAllocationUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleCodeAllocationUpdateDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        /// <summary>
        /// The unit of work goes to the base class, which exposes it as UnitOfWork for every
        /// GetForWrite call below.
        /// </summary>
        public DirectCostScheduleCodeAllocationUpdateDomainService(ICodeSetRepository codeSetRepository,
            IDirectCostScheduleRepository directCostScheduleRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        /// <summary>
        /// Adds the requested allocations to one code and returns the ids that were actually added,
        /// wrapped as a removal request, so that RemoveAllocations can undo exactly this call.
        /// </summary>
        public AddDirectCostScheduleItemAllocationsResponse AddAllocations(Guid projectId,
            AddDirectScheduleAllocationsDto addRequests)
        {
            List<Guid> addedAllocations = new List<Guid>();
            // A null request, a null list or an empty list is rejected before anything is loaded.
            if (addRequests == null ||
                addRequests.DirectScheduleItemAllocations == null ||
                addRequests.DirectScheduleItemAllocations.None())
            {
                throw new ExpertEstimationException("No requests have been included in the service call.");
            }

            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork)
                .GetCodeSet(addRequests.CodeSetId, true, $"in {addRequests.GetType().Name}");

            var code = codeSet.GetCode(addRequests.CodeId, true, $"in {addRequests.GetType().Name}");

            // Only schedule items whose id appears in the request are checked, so a requested id
            // that matches no schedule item is not caught here. All checks run before any
            // allocation is added, so a failure leaves the code untouched.
            var missingAllocationItems = _directCostScheduleRepository
                .GetForRead(projectId, false).ItemsById.Values
                .Where(i => addRequests.DirectScheduleItemAllocations.Any(a => a.ScheduleItemId == i.Id))
                .Where(item => !item.IsValidToAllocate).ToArray();

            if (missingAllocationItems.Any())
            {
                // The exception carries the line numbers of every invalid item, not just the
                // first.
                throw new DirectScheduleItemsAreNotValidForAllocationException(
                    missingAllocationItems.Select(item => item.LineNumber).ToArray());
            }

            addRequests.DirectScheduleItemAllocations.ForEach(item =>
            {
                // This constructor is given no id, so the id recorded for undo is whichever one
                // the new allocation carries.
                var allocation = new CodeDirectScheduleItemAllocation(
                    item.ScheduleItemId,
                    item.AllocatedPercentage,
                    item.AllocationType);
                // When AddDirectScheduleItemAllocation returns false, the allocation is left out
                // of the undo list, so the undo never names an allocation that this call did not
                // add.
                if (code.AddDirectScheduleItemAllocation(allocation))
                {
                    addedAllocations.Add(allocation.Id);
                }
            });

            // The fact is raised only if at least one allocation was added. The response is
            // returned either way, possibly with an empty id list.
            if (addedAllocations.Any())
            {
                DomainFacts.Raise(new DirectCostScheduleItemCodeAllocationsAdded(projectId, new[] { code },
                    codeSet.Id));
            }

            return new AddDirectCostScheduleItemAllocationsResponse()
            {
                RemoveAllocationsForUndo = new RemoveDirectScheduleAllocationsDto
                {
                    CodeId = code.Id,
                    CodeSetId = codeSet.Id,
                    AllocationIdsToRemove = addedAllocations.ToArray()
                }
            };
        }

        /// <summary>
        /// Removes allocations by id from one or more codes. Each removed allocation is recorded in
        /// full, id included, so that ReInsertAllocations can restore it with its original
        /// identity.
        /// </summary>
        public RemoveDirectCostScheduleItemAllocationsResponse RemoveAllocations(Guid projectId,
            List<RemoveDirectScheduleAllocationsDto> removeRequests)
        {
            List<ReInsertDirectScheduleAllocationsDto> removalUndos = new();
            Dictionary<Guid, List<ICode>> affectedCodesBySet = new();

            // All code sets are loaded once and shared across every request in the list.
            CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            foreach (RemoveDirectScheduleAllocationsDto request in removeRequests)
            {
                ICodeSet targetCodeSet = codeSets.GetCodeSet(request.CodeSetId, true, $"in {request.GetType().Name}");
                ICode targetCode = targetCodeSet.GetCode(request.CodeId, true, $"in {request.GetType().Name}");
                List<ReInsertDirectScheduleAllocationDto> undoRequests = new();

                foreach (Guid id in request.AllocationIdsToRemove)
                {
                    ICodeDirectScheduleItemAllocation? allocation =
                        targetCode.DirectScheduleItemAllocations.FirstOrDefault(a => a.Id == id);
                    // An id that is not among the code's allocations ends the call with an
                    // exception.
                    if (allocation == null)
                    {
                        throw new ExpertEstimationException("Allocation in request could not be located.");
                    }

                    // The snapshot is taken before removal, because afterwards the allocation can
                    // no longer be looked up on the code.
                    undoRequests.Add(new ReInsertDirectScheduleAllocationDto
                    {
                        Id = allocation.Id,
                        ScheduleItemId = allocation.ScheduleItemId,
                        AllocatedPercentage = allocation.AllocatedPercentage,
                        AllocationType = allocation.AllocationType
                    });

                    targetCode.RemoveDirectScheduleItemAllocation(id);
                }

                // One re-insert request is produced per incoming request, even if it lists no
                // allocations.
                ReInsertDirectScheduleAllocationsDto undoRequestForCode = new()
                {
                    CodeId = targetCode.Id,
                    CodeSetId = targetCodeSet.Id,
                    ReInsertDirectScheduleItemAllocations = undoRequests.ToArray()
                };

                removalUndos.Add(undoRequestForCode);

                // Codes are grouped by code set so that one removal fact is raised per set. A code
                // targeted by two requests is listed twice in its set's list.
                if (affectedCodesBySet.ContainsKey(targetCodeSet.Id))
                {
                    affectedCodesBySet[targetCodeSet.Id].Add(targetCode);
                }
                else
                {
                    affectedCodesBySet[targetCodeSet.Id] = new List<ICode> { targetCode };
                }
            }

            foreach (KeyValuePair<Guid, List<ICode>> pair in affectedCodesBySet)
            {
                DomainFacts.Raise(new DirectCostScheduleItemCodeAllocationsRemoved(projectId, pair.Value.ToArray(),
                    pair.Key));
            }

            return new RemoveDirectCostScheduleItemAllocationsResponse()
                { AllocationsForReinsert = removalUndos.ToList() };
        }

        /// <summary>
        /// Restores allocations previously captured by RemoveAllocations, reusing their ids. It
        /// returns removal requests so the restore can itself be undone.
        /// </summary>
        public ReInsertDirectCostScheduleItemAllocationsResponse ReInsertAllocations(Guid projectId,
            List<ReInsertDirectScheduleAllocationsDto> insertRequests)
        {
            List<RemoveDirectScheduleAllocationsDto> allocationsForReremovalUndo = new();
            Dictionary<Guid, List<ICode>> affectedCodesBySet = new();

            foreach (ReInsertDirectScheduleAllocationsDto request in insertRequests)
            {
                List<Guid> addedAllocations = new();

                // Each request is checked inside the loop, so an empty request part-way through
                // the list throws after earlier requests have already been applied.
                if (request == null ||
                    request.ReInsertDirectScheduleItemAllocations.None())
                {
                    throw new ExpertEstimationException("No requests have been included in the service call.");
                }

                // Unlike RemoveAllocations, this fetches the code sets from the repository again
                // for every request.
                var targetCodeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork)
                    .GetCodeSet(request.CodeSetId, true, $"in {request.GetType().Name}");

                var code = targetCodeSet.GetCode(request.CodeId, true, $"in {request.GetType().Name}");

                request.ReInsertDirectScheduleItemAllocations.ForEach(item =>
                {
                    // Passing the captured id gives the restored allocation the same identity as
                    // the removed one, so undo and redo requests built from these ids keep
                    // matching.
                    var allocation = new CodeDirectScheduleItemAllocation(
                        item.Id,
                        item.ScheduleItemId,
                        item.AllocatedPercentage,
                        item.AllocationType);
                    if (code.AddDirectScheduleItemAllocation(allocation))
                    {
                        addedAllocations.Add(allocation.Id);
                    }
                });

                // Only allocations that AddDirectScheduleItemAllocation accepted are listed for
                // re-removal.
                allocationsForReremovalUndo.Add(new RemoveDirectScheduleAllocationsDto
                {
                    CodeId = code.Id,
                    CodeSetId = targetCodeSet.Id,
                    AllocationIdsToRemove = addedAllocations.ToArray()
                });

                if (affectedCodesBySet.ContainsKey(targetCodeSet.Id))
                {
                    affectedCodesBySet[targetCodeSet.Id].Add(code);
                }
                else
                {
                    affectedCodesBySet[targetCodeSet.Id] = new List<ICode>() { code };
                }
            }

            // One re-inserted fact is raised per code set, with codes grouped the same way as in
            // RemoveAllocations.
            foreach (KeyValuePair<Guid, List<ICode>> pair in affectedCodesBySet)
            {
                DomainFacts.Raise(new DirectCostScheduleItemCodeAllocationsReInserted(projectId, pair.Value.ToArray(),
                    pair.Key));
            }

            return new ReInsertDirectCostScheduleItemAllocationsResponse()
            {
                AllocationReremoval = allocationsForReremovalUndo.ToList()
            };
        }

        /// <summary>
        /// Sets new percentages on allocations of one code, keyed by allocation id, and returns the
        /// previous percentages in the same shape, so passing the undo back to this method restores
        /// them. For example, if allocation A is at 25 and the request sets it to 40, the undo maps
        /// A to 25.
        /// </summary>
        public UpdateDirectScheduleItemAllocationPercentagesResponse UpdateAllocationPercentages(Guid projectId,
            UpdateDirectScheduleAllocationPercentagesDto allocationPercentages)
        {
            if (allocationPercentages == null ||
                allocationPercentages.AllocatedPercentagesByAllocationId.None())
            {
                throw new ExpertEstimationException("No requests have been included in the service call.");
            }

            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).GetCodeSet(
                allocationPercentages.CodeSetId, true, $"in {allocationPercentages.GetType().Name}");
            var code = codeSet.GetCode(allocationPercentages.CodeId, true,
                $"in {allocationPercentages.GetType().Name}");

            Dictionary<Guid, decimal> undoPercentagesUpdate = new();

            // Ids that match no allocation on the code are skipped without error and do not appear
            // in the undo.
            foreach (var allocationPercentage in allocationPercentages.AllocatedPercentagesByAllocationId)
            {
                var allocationToUpdate = code.DirectScheduleItemAllocations.FirstOrDefault(a =>
                    a.Id == allocationPercentage.Key);

                if (allocationToUpdate != null)
                {
                    undoPercentagesUpdate.Add(allocationToUpdate.Id, allocationToUpdate.AllocatedPercentage);
                    allocationToUpdate.SetAllocatedPercentage(allocationPercentage.Value);
                }
            }

            // The fact is raised even when no id matched and nothing changed.
            DomainFacts.Raise(
                new CodeDirectScheduleItemAllocationsPercentagesChanged(projectId, new[] { code }, codeSet.Id));

            UpdateDirectScheduleAllocationPercentagesDto undo = new()
            {
                CodeId = allocationPercentages.CodeId,
                CodeSetId = allocationPercentages.CodeSetId,
                AllocatedPercentagesByAllocationId = undoPercentagesUpdate
            };

            return new UpdateDirectScheduleItemAllocationPercentagesResponse()
            {
                UpdatePercentagesResult = undo
            };
        }

        /// <summary>
        /// Works like UpdateAllocationPercentages but for allocation types. The undo maps each
        /// changed allocation id to the type it had before the call.
        /// </summary>
        public UpdateDirectScheduleItemAllocationTypesResponse UpdateAllocationTypes(Guid projectId,
            UpdateDirectScheduleAllocationTypesDto allocationTypes)
        {
            if (allocationTypes == null ||
                allocationTypes.AllocationTypesByAllocationId.None())
            {
                throw new ExpertEstimationException("No requests have been included in the service call.");
            }

            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).GetCodeSet(
                allocationTypes.CodeSetId, true, $"in {allocationTypes.GetType().Name}");
            var code = codeSet.GetCode(allocationTypes.CodeId, true,
                $"in {allocationTypes.GetType().Name}");

            Dictionary<Guid, CodeAllocationType> undoTypeUpdates = new();

            // Unknown ids are skipped and left out of the undo.
            foreach (var allocationType in allocationTypes.AllocationTypesByAllocationId)
            {
                var allocationToUpdate = code.DirectScheduleItemAllocations.FirstOrDefault(a =>
                    a.Id == allocationType.Key);

                if (allocationToUpdate != null)
                {
                    undoTypeUpdates.Add(allocationToUpdate.Id, allocationToUpdate.AllocationType);
                    allocationToUpdate.SetAllocationType(allocationType.Value);
                }
            }

            // This fact is raised unconditionally, as with the percentage update.
            DomainFacts.Raise(new CodeDirectScheduleItemAllocationsTypesChanged(projectId, new[] { code }, codeSet.Id));

            UpdateDirectScheduleAllocationTypesDto undo = new()
            {
                CodeId = allocationTypes.CodeId,
                CodeSetId = allocationTypes.CodeSetId,
                AllocationTypesByAllocationId = undoTypeUpdates
            };

            return new UpdateDirectScheduleItemAllocationTypesResponse()
            {
                UpdateAllocationTypesResult = undo
            };
        }

        /// <summary>
        /// Makes the given allocations the only ones any code in the set holds for one schedule
        /// item. Every existing allocation for that item is removed from every code, and then the
        /// requested ones are added. The returned request has the same shape and holds the old
        /// allocations, so passing it back restores the previous split, though under new allocation
        /// ids.
        /// </summary>
        public ReplaceDirectCostScheduleItemAllocationsResponse ReplaceAllocations(Guid projectId,
            ReplaceDirectCostScheduleAllocationsDto replaceRequest)
        {
            if (replaceRequest == null || replaceRequest.Allocations == null)
            {
                throw new ExpertEstimationException("No requests have been included in the service call.");
            }

            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).GetCodeSet(
                replaceRequest.CodeSetId, true, $"in {replaceRequest.GetType().Name}");

            // Unlike AddAllocations, this reports a missing schedule item explicitly.
            if (!_directCostScheduleRepository.GetForRead(projectId, false).ItemsById
                    .TryGetValue(replaceRequest.ScheduleItemId, out IDirectCostScheduleItem item))
            {
                throw new DirectCostScheduleItemNotFoundException(replaceRequest.ScheduleItemId);
            }

            if (!item.IsValidToAllocate)
            {
                throw new DirectScheduleItemsAreNotValidForAllocationException(new[] { item.LineNumber });
            }

            // We only want to apply to codes that have an existing allocation for that item

            var codesWithAllocation = codeSet.Items.Where(c =>
                c.DirectScheduleItemAllocations.Any(a => a.ScheduleItemId == replaceRequest.ScheduleItemId)).ToArray();

            // To undo the allocations, we then reinsert them afte they have been removed
            List<ReplaceDirectCostScheduleAllocationDto> undoAllocations = new();

            // Old allocations are captured before removal with their code, percentage and type,
            // but not their ids.
            foreach (ICode code in codesWithAllocation.ToArray())
            {
                var allocationsToRemove = code.DirectScheduleItemAllocations.Where(a =>
                    a.ScheduleItemId == replaceRequest.ScheduleItemId).ToArray();
                undoAllocations.AddRange(allocationsToRemove.Select(a =>
                    new ReplaceDirectCostScheduleAllocationDto
                    {
                        CodeId = code.Id,
                        AllocatedPercentage = a.AllocatedPercentage,
                        AllocationType = a.AllocationType
                    }).ToArray());

                foreach (ICodeDirectScheduleItemAllocation toRemove in allocationsToRemove)
                {
                    code.RemoveDirectScheduleItemAllocation(toRemove.Id);
                }
            }

            ReplaceDirectCostScheduleAllocationsDto undoRequest = new()
            {
                CodeSetId = codeSet.Id,
                ScheduleItemId = replaceRequest.ScheduleItemId,
                Allocations = undoAllocations.ToArray()
            };

            // Now find the codes that need to get the allocations

            var codesToAdd = codeSet.Items.Where(c =>
                replaceRequest.Allocations.Any(a => a.CodeId == c.Id));

            List<ICode> addedTo = new();

            // Requested allocations whose code id matches no code in this set are never reached,
            // so they are dropped without error. The codesToAdd query is lazy and runs over
            // codeSet.Items only here, after the removals above.
            foreach (ICode codeToAddTo in codesToAdd)
            {
                var allocations = replaceRequest.Allocations.Where(a => a.CodeId == codeToAddTo.Id).ToArray();
                // This check always passes, because codesToAdd was filtered on the same code id
                // condition, so every visited code is recorded as added to.
                if (allocations.Any())
                {
                    addedTo.Add(codeToAddTo);
                }

                foreach (ReplaceDirectCostScheduleAllocationDto allocation in allocations)
                {
                    // The return value is ignored, so a refused allocation does not stop the code
                    // from being reported as added to.
                    codeToAddTo.AddDirectScheduleItemAllocation(new CodeDirectScheduleItemAllocation(
                        replaceRequest.ScheduleItemId,
                        allocation.AllocatedPercentage,
                        allocation.AllocationType));
                }
            }

            // Codes that both lost and gained allocations are reported only in the added fact. For
            // example, if codes A and B held allocations for the item and the request allocates to
            // A and C, the removed fact names B and the added fact names A and C.
            IEnumerable<ICode> trueChangedCodeAllocations = codesWithAllocation.Except(addedTo);

            // This fact is raised even when the array is empty, unlike the added fact below.
            DomainFacts.Raise(new DirectCostScheduleItemCodeAllocationsRemoved(projectId,
                trueChangedCodeAllocations.ToArray(), codeSet.Id));

            // An empty Allocations array clears the item from every code in the set and raises no
            // added fact.
            if (addedTo.Any())
            {
                DomainFacts.Raise(new DirectCostScheduleItemCodeAllocationsAdded(projectId, addedTo.ToArray(),
                    codeSet.Id));
            }

            return new ReplaceDirectCostScheduleItemAllocationsResponse()
                { ReplacementAllocations = undoRequest };
        }
    }
}
