/*
 * Sends allocation changes for direct cost schedule items to the code command service and hands
 * back, as the result, the operation that reverses each change. Each OnExecute makes at most one
 * service call, turns any error messages into an error result through
 * DirectAllocationOperationErrors.Of, and otherwise builds its undo under the same lock scope. Add
 * is undone by Remove; Remove is undone by a private re-insert operation, whose own undo is a new
 * Remove from the factory, so undo and redo can alternate again and again. The two update
 * operations are undone by a fresh instance of themselves carrying the server's previous values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;

// The direct cost schedule item allocation operations of the allocation properties pane. Each
// lives in a namespace of its own name, as the pane imports them. The server returns the data
// that undoes each call; the undo is built from it.

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations
{
    internal static class DirectAllocationOperationErrors
    {
        /// <summary>
        /// The server's error messages as one text, or null when there are none.
        /// </summary>
        public static string Of(IEnumerable<ResponseMessage> errorMessages)
        {
            // Blank or whitespace messages are dropped and a null list counts as empty, so a
            // response holding only blank messages is treated as success.
            var messages = errorMessages?.Select(m => m.ErrorMessage).Where(m => !string.IsNullOrWhiteSpace(m)).ToArray() ?? Array.Empty<string>();
            // For example, messages "Code locked", " " and "Item missing" give "Code locked" and
            // "Item missing" on two lines; when none are left the result is null, which every
            // operation here reads as success.
            return messages.Length == 0 ? null : string.Join(Environment.NewLine, messages);
        }
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.AddScheduleItemCodeAllocationOperation
{
    using RemoveScheduleItemCodeAllocationOperation;

    /// <summary>
    /// Allocates schedule items to a code; undo removes the allocations the server added.
    /// </summary>
    public class AddScheduleItemCodeAllocationOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Callers pass only the lock scope and the allocations; the constructor's service and
        /// remove factory come from whatever provides this delegate.
        /// </summary>
        public delegate AddScheduleItemCodeAllocationOperation Factory(Guid lockScope, AddDirectScheduleAllocationsDto addAllocations);

        private readonly ICodeCommandService _codeCommandService;
        /// <summary>
        /// Builds the Remove operation that undoes this add.
        /// </summary>
        private readonly RemoveScheduleItemCodeAllocationOperation.Factory _removeFactory;
        private readonly AddDirectScheduleAllocationsDto _addAllocations;

        public AddScheduleItemCodeAllocationOperation(ICodeCommandService codeCommandService,
            RemoveScheduleItemCodeAllocationOperation.Factory removeFactory, Guid lockScope, AddDirectScheduleAllocationsDto addAllocations)
            : base(lockScope)
        {
            _codeCommandService = codeCommandService;
            _removeFactory = removeFactory;
            _addAllocations = addAllocations;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _codeCommandService.AddDirectCostScheduleItemAllocations(new AddDirectCostScheduleItemAllocationsRequest
            {
                DirectCostScheduleItemAllocations = _addAllocations
            });

            // Errors are checked before the undo data, so a failed call yields an error result and
            // no undo.
            var error = DirectAllocationOperationErrors.Of(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // With no removal data from the server there is nothing to undo and Stop is returned.
            // Otherwise the single removal DTO is wrapped in a one-element array, the shape Remove
            // takes, and the undo keeps this operation's lock scope.
            return response.RemoveAllocationsForUndo == null
                ? ReversibleOperationResult.Stop
                : new ReversibleOperationResult(_removeFactory(LockScope, new[] { response.RemoveAllocationsForUndo }));
        }
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.RemoveScheduleItemCodeAllocationOperation
{
    /// <summary>
    /// Removes allocations (per code); undo re-inserts them, and undoing that removes them again.
    /// </summary>
    public class RemoveScheduleItemCodeAllocationOperation : ReversibleOperationBase
    {
        /// <summary>
        /// The same factory type is stored in each Remove and passed on to its re-insert operation,
        /// which uses it to build the next Remove.
        /// </summary>
        public delegate RemoveScheduleItemCodeAllocationOperation Factory(Guid lockScope, RemoveDirectScheduleAllocationsDto[] removeAllocations);

        private readonly ICodeCommandService _codeCommandService;
        private readonly Factory _factory;
        private readonly RemoveDirectScheduleAllocationsDto[] _removeAllocations;

        public RemoveScheduleItemCodeAllocationOperation(ICodeCommandService codeCommandService, Factory factory, Guid lockScope,
            RemoveDirectScheduleAllocationsDto[] removeAllocations)
            : base(lockScope)
        {
            _codeCommandService = codeCommandService;
            _factory = factory;
            _removeAllocations = removeAllocations;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // A null or empty list returns Stop before any server call, so an empty removal list
            // coming back from a re-insert sends no request.
            if (_removeAllocations == null || _removeAllocations.Length == 0)
            {
                return ReversibleOperationResult.Stop;
            }

            // ToList copies the array into the request, so the stored array stays as it was if
            // this operation runs again.
            var response = _codeCommandService.RemoveDirectCostScheduleItemAllocations(new RemoveDirectCostScheduleItemAllocationsRequest
            {
                RemoveDirectScheduleAllocations = _removeAllocations.ToList()
            });

            var error = DirectAllocationOperationErrors.Of(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // Whatever the server returns for reinsertion becomes the undo. The service and this
            // factory are handed on so that undoing the re-insert can build a new Remove.
            return new ReversibleOperationResult(new ReInsertOperation(_codeCommandService, _factory, LockScope, response.AllocationsForReinsert));
        }

        /// <summary>
        /// Private, so only Remove creates it, as its undo; it has no factory of its own.
        /// </summary>
        private sealed class ReInsertOperation : ReversibleOperationBase
        {
            private readonly ICodeCommandService _codeCommandService;
            private readonly Factory _removeFactory;
            private readonly List<ReInsertDirectScheduleAllocationsDto> _reInsertAllocations;

            public ReInsertOperation(ICodeCommandService codeCommandService, Factory removeFactory, Guid lockScope,
                List<ReInsertDirectScheduleAllocationsDto> reInsertAllocations) : base(lockScope)
            {
                _codeCommandService = codeCommandService;
                _removeFactory = removeFactory;
                _reInsertAllocations = reInsertAllocations;
            }

            public override ReversibleOperationResult OnExecute()
            {
                var response = _codeCommandService.ReInsertDirectCostScheduleItemAllocations(new ReInsertDirectCostScheduleItemAllocationsRequest
                {
                    ReInsertDirectCostScheduleItemAllocations = _reInsertAllocations
                });

                var error = DirectAllocationOperationErrors.Of(response.ErrorMessages);
                if (error != null)
                {
                    return new ReversibleOperationResult(error);
                }

                // The server's re-removal data, as an array, becomes a new Remove through the
                // factory, which closes the remove, re-insert, remove cycle. Every operation in
                // the chain shares this lock scope.
                return new ReversibleOperationResult(_removeFactory(LockScope, response.AllocationReremoval.ToArray()));
            }
        }
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.UpdateItemAllocationPercentageOperation
{
    /// <summary>
    /// Sets the percentage of allocations; undo sends the previous percentages the server returned.
    /// </summary>
    public class UpdateItemAllocationPercentageOperation : ReversibleOperationBase
    {
        /// <summary>
        /// The DTO carries the new percentages, and the undo carries the old ones in the same DTO
        /// type, so one class serves both directions.
        /// </summary>
        public delegate UpdateItemAllocationPercentageOperation Factory(Guid lockScope, UpdateDirectScheduleAllocationPercentagesDto allocationPercentages);

        private readonly ICodeCommandService _codeCommandService;
        private readonly Factory _factory;
        private readonly UpdateDirectScheduleAllocationPercentagesDto _allocationPercentages;

        public UpdateItemAllocationPercentageOperation(ICodeCommandService codeCommandService, Factory factory, Guid lockScope,
            UpdateDirectScheduleAllocationPercentagesDto allocationPercentages)
            : base(lockScope)
        {
            _codeCommandService = codeCommandService;
            _factory = factory;
            _allocationPercentages = allocationPercentages;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _codeCommandService.UpdateDirectScheduleItemAllocationPercentages(new UpdateDirectScheduleItemAllocationPercentagesRequest
            {
                AllocationPercentages = _allocationPercentages
            });

            var error = DirectAllocationOperationErrors.Of(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // Null undo data gives Stop. Otherwise the previous percentages go into a new instance
            // of this class, whose own run returns the values it replaced, so undo and redo swap
            // the same two sets of values.
            return response.UpdatePercentagesResult == null
                ? ReversibleOperationResult.Stop
                : new ReversibleOperationResult(_factory(LockScope, response.UpdatePercentagesResult));
        }
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.UpdateItemAllocationTypeOperation
{
    /// <summary>
    /// Sets the allocation type of allocations; undo sends the previous types the server returned.
    /// </summary>
    public class UpdateItemAllocationTypeOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Mirrors the percentage operation, with allocation types in place of percentages.
        /// </summary>
        public delegate UpdateItemAllocationTypeOperation Factory(Guid lockScope, UpdateDirectScheduleAllocationTypesDto allocationTypes);

        private readonly ICodeCommandService _codeCommandService;
        private readonly Factory _factory;
        private readonly UpdateDirectScheduleAllocationTypesDto _allocationTypes;

        public UpdateItemAllocationTypeOperation(ICodeCommandService codeCommandService, Factory factory, Guid lockScope,
            UpdateDirectScheduleAllocationTypesDto allocationTypes)
            : base(lockScope)
        {
            _codeCommandService = codeCommandService;
            _factory = factory;
            _allocationTypes = allocationTypes;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _codeCommandService.UpdateDirectScheduleItemAllocationTypes(new UpdateDirectScheduleItemAllocationTypesRequest
            {
                AllocationTypes = _allocationTypes
            });

            var error = DirectAllocationOperationErrors.Of(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // For example, changing types from set A to set B returns set A as the undo; running
            // that undo returns set B for redo. Null gives Stop.
            return response.UpdateAllocationTypesResult == null
                ? ReversibleOperationResult.Stop
                : new ReversibleOperationResult(_factory(LockScope, response.UpdateAllocationTypesResult));
        }
    }
}
