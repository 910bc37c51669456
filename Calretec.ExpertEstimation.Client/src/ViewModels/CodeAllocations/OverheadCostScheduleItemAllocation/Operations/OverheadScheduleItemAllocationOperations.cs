/*
 * Sends allocation changes for overhead cost schedule items to the code command service, with the
 * same undo pattern as the direct item operations but using overhead DTOs. Each OnExecute makes at
 * most one service call, returns an error result when OverheadAllocationOperationErrors.Of finds
 * messages, and otherwise returns the undo operation under the same lock scope. Add and the
 * percentage update return Stop when the server sends no undo data. Remove and its private
 * re-insert operation undo each other in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;

// The overhead cost schedule item allocation operations of the allocation properties pane. Each
// lives in a namespace of its own name, as the pane imports them. The server returns the data
// that undoes each call; the undo is built from it.

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation.Operations
{
    internal static class OverheadAllocationOperationErrors
    {
        /// <summary>
        /// The server's error messages as one text, or null when there are none.
        /// </summary>
        public static string Of(IEnumerable<ResponseMessage> errorMessages)
        {
            // Whitespace-only messages are discarded and a null message list is read as empty.
            var messages = errorMessages?.Select(m => m.ErrorMessage).Where(m => !string.IsNullOrWhiteSpace(m)).ToArray() ?? Array.Empty<string>();
            // Messages are joined with the platform newline, so two messages give two lines. Zero
            // messages give null, which every caller in this file takes as success.
            return messages.Length == 0 ? null : string.Join(Environment.NewLine, messages);
        }
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation.Operations.AddScheduleItemCodeAllocationOperation
{
    using RemoveScheduleItemCodeAllocationOperation;

    /// <summary>
    /// Allocates shares of overhead items to a code; undo removes those allocations again.
    /// </summary>
    public class AddScheduleItemCodeAllocationOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Callers give the lock scope and the allocations; the service and remove factory come
        /// with the delegate.
        /// </summary>
        public delegate AddScheduleItemCodeAllocationOperation Factory(Guid lockScope, AddOverheadCostScheduleAllocationsDto allocations);

        private readonly ICodeCommandService _codeCommandService;
        /// <summary>
        /// Turns the server's undo data into the Remove that reverses this add.
        /// </summary>
        private readonly RemoveScheduleItemCodeAllocationOperation.Factory _removeFactory;
        private readonly AddOverheadCostScheduleAllocationsDto _allocations;

        public AddScheduleItemCodeAllocationOperation(ICodeCommandService codeCommandService,
            RemoveScheduleItemCodeAllocationOperation.Factory removeFactory, Guid lockScope, AddOverheadCostScheduleAllocationsDto allocations)
            : base(lockScope)
        {
            _codeCommandService = codeCommandService;
            _removeFactory = removeFactory;
            _allocations = allocations;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _codeCommandService.AddOverheadCostScheduleItemAllocations(new AddOverheadCostScheduleItemAllocationsRequest
            {
                Allocations = _allocations
            });

            // Errors win over undo data: when any message is present, no undo is built.
            var error = OverheadAllocationOperationErrors.Of(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // The undo data is read from UpdateAllocationsResult and passed to Remove as a
            // one-element array. When it is null there is no undo and Stop is returned.
            return response.UpdateAllocationsResult == null
                ? ReversibleOperationResult.Stop
                : new ReversibleOperationResult(_removeFactory(LockScope, new[] { response.UpdateAllocationsResult }));
        }
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation.Operations.RemoveScheduleItemCodeAllocationOperation
{
    /// <summary>
    /// Removes overhead item allocations (per code); undo re-inserts them, and undoing that
    /// removes them again.
    /// </summary>
    public class RemoveScheduleItemCodeAllocationOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Remove keeps a factory of its own type so that its re-insert undo can create the next
        /// Remove.
        /// </summary>
        public delegate RemoveScheduleItemCodeAllocationOperation Factory(Guid lockScope, RemoveOverheadCostScheduleAllocationsDto[] allocationsToRemove);

        private readonly ICodeCommandService _codeCommandService;
        private readonly Factory _factory;
        private readonly RemoveOverheadCostScheduleAllocationsDto[] _allocationsToRemove;

        public RemoveScheduleItemCodeAllocationOperation(ICodeCommandService codeCommandService, Factory factory, Guid lockScope,
            RemoveOverheadCostScheduleAllocationsDto[] allocationsToRemove)
            : base(lockScope)
        {
            _codeCommandService = codeCommandService;
            _factory = factory;
            _allocationsToRemove = allocationsToRemove;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // A null or empty list, such as an empty AllocationRemoval from a re-insert, returns
            // Stop without sending a request.
            if (_allocationsToRemove == null || _allocationsToRemove.Length == 0)
            {
                return ReversibleOperationResult.Stop;
            }

            // ToList gives the request its own list; the stored array stays as it was for a later
            // run.
            var response = _codeCommandService.RemoveOverheadCostScheduleItemAllocations(new RemoveOverheadCostScheduleItemAllocationsRequest
            {
                AllocationsToRemove = _allocationsToRemove.ToList()
            });

            var error = OverheadAllocationOperationErrors.Of(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // RemoveAllocationsForUndo holds add DTOs, which go unchanged to the re-insert
            // operation that forms this removal's undo.
            return new ReversibleOperationResult(new ReInsertOperation(_codeCommandService, _factory, LockScope, response.RemoveAllocationsForUndo));
        }

        /// <summary>
        /// Built only by Remove. Its undo goes back through the remove factory, so the cycle can
        /// repeat.
        /// </summary>
        private sealed class ReInsertOperation : ReversibleOperationBase
        {
            private readonly ICodeCommandService _codeCommandService;
            private readonly Factory _removeFactory;
            private readonly List<AddOverheadCostScheduleAllocationsDto> _allocationsToReinsert;

            public ReInsertOperation(ICodeCommandService codeCommandService, Factory removeFactory, Guid lockScope,
                List<AddOverheadCostScheduleAllocationsDto> allocationsToReinsert) : base(lockScope)
            {
                _codeCommandService = codeCommandService;
                _removeFactory = removeFactory;
                _allocationsToReinsert = allocationsToReinsert;
            }

            public override ReversibleOperationResult OnExecute()
            {
                var response = _codeCommandService.ReInsertOverheadCostScheduleItemAllocations(new ReInsertOverheadCostScheduleItemAllocationsRequest
                {
                    AllocationsToReinsert = _allocationsToReinsert
                });

                var error = OverheadAllocationOperationErrors.Of(response.ErrorMessages);
                if (error != null)
                {
                    return new ReversibleOperationResult(error);
                }

                // AllocationRemoval is converted to the array Remove takes, and each new Remove
                // shares the lock scope of the chain.
                return new ReversibleOperationResult(_removeFactory(LockScope, response.AllocationRemoval.ToArray()));
            }
        }
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation.Operations.UpdateItemAllocationPercentageOperation
{
    /// <summary>
    /// Sets the share of overhead items allocated to a code; undo sends the previous shares the
    /// server returned.
    /// </summary>
    public class UpdateItemAllocationPercentageOperation : ReversibleOperationBase
    {
        /// <summary>
        /// One DTO type serves both the change and its undo, so the undo is another instance of
        /// this class.
        /// </summary>
        public delegate UpdateItemAllocationPercentageOperation Factory(Guid lockScope, UpdateOverheadCostScheduleAllocatedPercentageDto allocatedPercentages);

        private readonly ICodeCommandService _codeCommandService;
        private readonly Factory _factory;
        private readonly UpdateOverheadCostScheduleAllocatedPercentageDto _allocatedPercentages;

        public UpdateItemAllocationPercentageOperation(ICodeCommandService codeCommandService, Factory factory, Guid lockScope,
            UpdateOverheadCostScheduleAllocatedPercentageDto allocatedPercentages)
            : base(lockScope)
        {
            _codeCommandService = codeCommandService;
            _factory = factory;
            _allocatedPercentages = allocatedPercentages;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _codeCommandService.UpdateOverheadScheduleItemAllocations(new UpdateOverheadScheduleItemAllocationsRequest
            {
                AllocatedPercentages = _allocatedPercentages
            });

            var error = OverheadAllocationOperationErrors.Of(response.ErrorMessages);
            if (error != null)
            {
                return new ReversibleOperationResult(error);
            }

            // No undo data gives Stop. Otherwise the previous shares go into a new instance, whose
            // run returns the shares it overwrote. For example, setting 40 over 25 yields an undo
            // that sets 25, and running that undo yields a redo that sets 40.
            return response.UpdatePercentagesResult == null
                ? ReversibleOperationResult.Stop
                : new ReversibleOperationResult(_factory(LockScope, response.UpdatePercentagesResult));
        }
    }
}
