/*
 * Changes how overhead cost schedule items are allocated to the codes of a project's code sets:
 * adding, removing, re-inserting, changing percentages and replacing every allocation of one
 * schedule item. Each operation loads the project's code set aggregate for write through the
 * shared unit of work, changes the matching codes in place, raises a domain fact for the affected
 * code set, and returns a DTO describing the opposite change. The returned DTOs have the same
 * types as the inputs of the opposite operation. AddAllocations and InsertAllocations return
 * remove DTOs, RemoveAllocations returns add DTOs that InsertAllocations accepts,
 * UpdatePercentages returns the prior percentages, and ReplaceAllocations returns the prior
 * allocations in its own request shape.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Domain.Repositories;
    using Calretec.ExpertEstimation.Dtos.Codes;
    using Calretec.ExpertEstimation.Exceptions;
    using Calretec.ExpertEstimation.Exceptions.CostSchedules;
    using Calretec.ExpertEstimation.Exceptions.Spreading.Allocations;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using Calretec.ExpertEstimation.WebServices.Code;

    /// <summary>
    /// Overhead schedule data is only read, through GetForRead; all changes are made on codes
    /// obtained through GetForWrite with the inherited unit of work.
    /// </summary>
    public class OverheadCostScheduleCodeAllocationUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleCodeAllocationUpdateDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        /// <summary>
        /// The unit of work goes to the base class and is read back as this.UnitOfWork whenever a
        /// code set aggregate is loaded for write.
        /// </summary>
        public OverheadCostScheduleCodeAllocationUpdateDomainService(
            ICodeSetRepository codeSetRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            this._codeSetRepository = codeSetRepository;
            this._overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// The result lists only the item ids that this call actually added, so passing it to
        /// RemoveAllocations takes back exactly this call's additions.
        /// </summary>
        public AddOverheadCostScheduleItemAllocationsResponse AddAllocations(Guid projectId, AddOverheadCostScheduleAllocationsDto addRequests)
        {
            List<Guid> addedAllocations = new List<Guid>();
            if ((addRequests == null) || (addRequests.ItemAllocations == null) || addRequests.ItemAllocations.None())
            {
                throw new ExpertEstimationException("No requests have been included in the service call.");
            }

            // The message passed with each lookup names the request type, for example "in
            // AddOverheadCostScheduleAllocationsDto".
            var codeSet = this._codeSetRepository.GetForWrite(projectId, this.UnitOfWork).GetCodeSet(addRequests.CodeSetId, true, $"in {addRequests.GetType().Name}");
            var code = codeSet.GetCode(addRequests.CodeId, true, $"in {addRequests.GetType().Name}");

            // The validity check runs before any code is changed, so if a single requested item
            // cannot be allocated, nothing is added and the exception reports every invalid item's
            // line number.
            var invalidItems = this._overheadCostScheduleRepository.GetForRead(projectId, false).ItemsById.TryGetMany(addRequests.ItemAllocations.Keys).Where(item => !item.IsValidToAllocate).ToArray();
            if (invalidItems.Any())
            {
                throw new OverheadScheduleItemsAreNotValidForAllocationException(invalidItems.Select(item => item.LineNumber).ToArray());
            }

            // An id is recorded only when AddOverheadCostScheduleItem returns true. For example,
            // with a request of {A: 50, B: 25} where the call returns false for A, ItemsToRemove
            // in the response is [B].
            addRequests.ItemAllocations.ForEach(item =>
            {
                if (code.AddOverheadCostScheduleItem(item.Key, item.Value))
                {
                    addedAllocations.Add(item.Key);
                }
            });
            
            // No fact is raised when nothing was added.
            if (addedAllocations.Any())
            {
                DomainFacts.Raise(new OverheadCostScheduleItemCodeAllocationsAdded(projectId, new[] { code }, codeSet.Id));
            }

            return new AddOverheadCostScheduleItemAllocationsResponse()
            {
                UpdateAllocationsResult = new RemoveOverheadCostScheduleAllocationsDto()
                {
                    CodeId = code.Id,
                    CodeSetId = codeSet.Id,
                    ItemsToRemove = addedAllocations
                }
            };
        }

        /// <summary>
        /// Each request names one code and the item ids to take off it. The response holds one add
        /// DTO per request, carrying the removed percentages so that InsertAllocations can put them
        /// back.
        /// </summary>
        public RemoveOverheadCostScheduleItemAllocationsResponse RemoveAllocations(Guid projectId, List<RemoveOverheadCostScheduleAllocationsDto> removeRequests)
        {
            var originalAllocations = new List<AddOverheadCostScheduleAllocationsDto>();
            // Codes are grouped by code set id so that one Removed fact is raised per code set
            // rather than per request.
            var removals = new Dictionary<Guid, List<ICode>>();
            // The aggregate is loaded once and shared by all requests in the loop.
            var codeSetAggregate = this._codeSetRepository.GetForWrite(projectId, this.UnitOfWork);

            foreach (RemoveOverheadCostScheduleAllocationsDto removeRequest in removeRequests)
            {
                var codeSet = codeSetAggregate.GetCodeSet(removeRequest.CodeSetId, true, $"in {removeRequest.GetType().Name}");
                var code = codeSet.GetCode(removeRequest.CodeId, true, $"in {removeRequest.GetType().Name}");

                AddOverheadCostScheduleAllocationsDto originalAllocation = new AddOverheadCostScheduleAllocationsDto()
                {
                    CodeId = code.Id,
                    CodeSetId = codeSet.Id,
                    ItemAllocations = new Dictionary<Guid, decimal>()
                };

                // If an id repeats within ItemsToRemove, the second pass fails the ContainsKey
                // check because the first pass already removed it, and the exception is thrown.
                foreach (Guid allocationItem in removeRequest.ItemsToRemove)
                {
                    if (!code.OverheadCostScheduleItems.ContainsKey(allocationItem))
                    {
                        throw new ExpertEstimationException("Allocation in request could not be located.");
                    }

                    // The percentage must be read before the removal, because it can no longer be
                    // looked up afterwards.
                    originalAllocation.ItemAllocations.Add(allocationItem, code.OverheadCostScheduleItems[allocationItem]);
                    code.RemoveOverheadScheduleItem(allocationItem);
                }

                originalAllocations.Add(originalAllocation);

                // If the same code appears in two requests, it is added to its code set's list
                // twice.
                if (removals.ContainsKey(codeSet.Id))
                {
                    removals[codeSet.Id].Add(code);
                }
                else
                {
                    removals[codeSet.Id] = new List<ICode> { code };
                }
            }

            foreach (var removal in removals)
            {
                DomainFacts.Raise(new OverheadCostScheduleItemCodeAllocationsRemoved(projectId, removal.Value.ToArray(), removal.Key));
            }

            return new RemoveOverheadCostScheduleItemAllocationsResponse()
            {
                RemoveAllocationsForUndo = originalAllocations
            };
        }

        /// <summary>
        /// Each request is applied independently. The response holds one remove DTO per request,
        /// listing the item ids that this call added, and that DTO may be empty.
        /// </summary>
        public ReInsertOverheadCostScheduleItemAllocationsResponse InsertAllocations(Guid projectId, List<AddOverheadCostScheduleAllocationsDto> insertRequests)
        {
            var removals = new List<RemoveOverheadCostScheduleAllocationsDto>();
            var insertions = new Dictionary<Guid, List<ICode>>();

            foreach (AddOverheadCostScheduleAllocationsDto insertRequest in insertRequests)
            {
                var addedAllocations = new List<Guid>();
                // The exception is raised for a null or empty request even if earlier requests in
                // the list have already been applied to their codes.
                if ((insertRequest == null) || insertRequest.ItemAllocations.None())
                {
                    throw new ExpertEstimationException("No requests have been included in the service call.");
                }

                var codeSet = this._codeSetRepository.GetForWrite(projectId, this.UnitOfWork).GetCodeSet(insertRequest.CodeSetId, true, $"in { insertRequest.GetType().Name}");
                var code = codeSet.GetCode(insertRequest.CodeId, true, $"in {insertRequest.GetType().Name}");

                // As in AddAllocations, only ids for which the add returns true are recorded for
                // later removal.
                insertRequest.ItemAllocations.ForEach(item =>
                {
                    if (code.AddOverheadCostScheduleItem(item.Key, item.Value))
                    {
                        addedAllocations.Add(item.Key);
                    }
                });

                removals.Add(new RemoveOverheadCostScheduleAllocationsDto()
                {
                    CodeId = code.Id,
                    CodeSetId = codeSet.Id,
                    ItemsToRemove = addedAllocations
                });

                if (insertions.ContainsKey(codeSet.Id))
                {
                    insertions[codeSet.Id].Add(code);
                }
                else
                {
                    insertions[codeSet.Id] = new List<ICode> { code };
                }
            }

            // Raises a ReInserted fact rather than an Added fact, one per code set touched.
            foreach (var insertion in insertions)
            {
                DomainFacts.Raise(new OverheadCostScheduleItemCodeAllocationsReInserted(projectId, insertion.Value.ToArray(), insertion.Key));
            }

            return new ReInsertOverheadCostScheduleItemAllocationsResponse()
            {
                AllocationRemoval = removals
            };
        }
         
        /// <summary>
        /// Only item ids already allocated to the code are changed. The response maps those ids to
        /// their previous percentages, so sending it back through this method restores them.
        /// </summary>
        public UpdateOverheadScheduleItemAllocationsResponse UpdatePercentages(Guid projectId, UpdateOverheadCostScheduleAllocatedPercentageDto codePercentages)
        {
            Dictionary<Guid, decimal> originalAllocations = new Dictionary<Guid, decimal>();

            if ((codePercentages == null) || codePercentages.ItemAllocations.None())
            {
                throw new ExpertEstimationException("No requests have been included in the service call.");
            }

            var codeSet = this._codeSetRepository.GetForWrite(projectId, this.UnitOfWork).GetCodeSet(codePercentages.CodeSetId, true, $"in {codePercentages.GetType().Name}");
            var code = codeSet.GetCode(codePercentages.CodeId, true, $"in {codePercentages.GetType().Name}");
            codePercentages.ItemAllocations.ForEach(item =>
            {
                // Ids that are not allocated to the code are skipped silently and left out of the
                // response. For example, if the code holds {A: 40} and the request is {A: 60, B:
                // 10}, A becomes 60, B is ignored and the response is {A: 40}.
                if (code.OverheadCostScheduleItems.ContainsKey(item.Key))
                {
                    originalAllocations.Add(item.Key, code.OverheadCostScheduleItems[item.Key]);
                    code.OverheadCostScheduleItems[item.Key] = item.Value;
                }
            });

            // The fact is raised even when no item matched.
            DomainFacts.Raise(new OverheadCostScheduleItemCodeAllocationsPercentagesChanged(projectId, new ICode[] { code }, codeSet.Id));

            // The ids come from the request rather than from the resolved code and code set.
            UpdateOverheadCostScheduleAllocatedPercentageDto response = new UpdateOverheadCostScheduleAllocatedPercentageDto()
            {
                CodeId = codePercentages.CodeId,
                CodeSetId = codePercentages.CodeSetId,
                ItemAllocations = originalAllocations
            };

            return new UpdateOverheadScheduleItemAllocationsResponse()
            {
                UpdatePercentagesResult = response
            };
        }

        /// <summary>
        /// Swaps every code allocation of one schedule item in a code set for the allocations in
        /// the request. It removes the old ones first and then adds the new ones, raising a Removed
        /// fact followed by an Added fact.
        /// </summary>
        public ReplaceOverheadCostScheduleItemAllocationsResponse ReplaceAllocations(Guid projectId, ReplaceOverheadCostScheduleAllocationsDto replaceRequest)
        {
            if ((replaceRequest == null) || (replaceRequest.Allocations == null))
            {
                throw new ExpertEstimationException("No requests have been included in the service call.");
            }

            ICodeSet codeSet = this._codeSetRepository.GetForWrite(projectId, this.UnitOfWork).GetCodeSet(replaceRequest.CodeSetId, true, $"in {replaceRequest.GetType().Name}");

            // Unlike AddAllocations, a missing schedule item raises its own exception instead of
            // being passed over.
            if (!this._overheadCostScheduleRepository.GetForRead(projectId, false).ItemsById.TryGetValue(replaceRequest.ScheduleItemId, out IOverheadCostScheduleItem scheduleItem))
            {
                throw new OverheadCostScheduleItemNotFoundException(replaceRequest.ScheduleItemId);
            }

            if (!scheduleItem.IsValidToAllocate)
            {
                throw new OverheadScheduleItemsAreNotValidForAllocationException(new[] { scheduleItem.LineNumber });
            }

            // These are the codes in the set that currently carry the schedule item; they are the
            // ones whose allocations are captured and removed.
            var currentSetupAllocations = codeSet.Items.Where(c => c.OverheadCostScheduleItems.Any(a => a.Key == replaceRequest.ScheduleItemId)).ToArray();
            var replacedAllocations = new List<ReplaceOverheadCostScheduleAllocationDto>();
            ReplaceOverheadCostScheduleAllocationsDto oldAllocations;
            List<ICode> foundNewAllocations;

            foreach (ICode oldCodeAllocation in currentSetupAllocations)
            {
                var allocationScheduleItem = oldCodeAllocation.OverheadCostScheduleItems.Where(a => a.Key == replaceRequest.ScheduleItemId).ToArray();
                // Each old percentage is recorded together with its code id, so the returned DTO
                // has the same shape as the request and can be passed back in to restore the
                // previous state.
                replacedAllocations.AddRange(allocationScheduleItem.Select(a => new ReplaceOverheadCostScheduleAllocationDto() { CodeId = oldCodeAllocation.Id, AllocatedPercentage = a.Value }).ToArray());

                foreach (var sourceItem in allocationScheduleItem)
                {
                    oldCodeAllocation.RemoveOverheadScheduleItem(sourceItem.Key);
                }
            }

            // This fact is raised even when no code held the item, in which case the array is
            // empty.
            DomainFacts.Raise(new OverheadCostScheduleItemCodeAllocationsRemoved(projectId, currentSetupAllocations, codeSet.Id));

            oldAllocations = new ReplaceOverheadCostScheduleAllocationsDto()
            {
                CodeSetId = codeSet.Id,
                ScheduleItemId = replaceRequest.ScheduleItemId,
                Allocations = replacedAllocations.ToArray()
            };

            // Request entries whose CodeId matches no code in this set are ignored without error.
            var codesForAddingAllocations = codeSet.Items.Where(c => replaceRequest.Allocations.Any(a => a.CodeId == c.Id));
            foundNewAllocations = new List<ICode>();

            foreach (ICode c in codesForAddingAllocations)
            {
                // If the request lists the same code more than once, AddOverheadCostScheduleItem
                // is called once for each entry, and its return value is not checked here.
                var allocationRequests = replaceRequest.Allocations.Where(a => a.CodeId == c.Id).ToArray();
                if (allocationRequests.Any())
                {
                    foundNewAllocations.Add(c);
                }

                foreach (ReplaceOverheadCostScheduleAllocationDto allocationRequest in allocationRequests)
                {
                    c.AddOverheadCostScheduleItem(
                        replaceRequest.ScheduleItemId,
                        allocationRequest.AllocatedPercentage
                    );
                }
            }

            // The Added fact covers only codes that matched at least one request entry and is
            // skipped when none did.
            if (foundNewAllocations.Any())
            {
                DomainFacts.Raise(new OverheadCostScheduleItemCodeAllocationsAdded(projectId, foundNewAllocations.ToArray(), codeSet.Id));
            }

            return new ReplaceOverheadCostScheduleItemAllocationsResponse()
            {
                ReplacementAllocations = oldAllocations
            };
        }
    }
}
