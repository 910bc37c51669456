/*
 * Sends the rows of a special paste to the overhead command service as one request, then turns the
 * server's reply into the operation's result. Failure messages become the result, ignored data is
 * shown as a warning, and any code sets in the reply are pasted next. On success the result
 * carries RemoveInsertedItemsOperation, which holds the ids of the items the server inserted under
 * the same lock scope and deletes them in one request when the paste is undone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    /// <summary>
    /// Inserts the rows of a multi-column paste as new overhead schedule items (special paste).
    /// The undo removes the inserted items.
    /// </summary>
    [ExecutesInBackground("Pasting...", AllowInteraction = false)]
    public class CostScheduleItemSpecialPasteOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Shared with the undo operation, which deletes the inserted items through the same
        /// service.
        /// </summary>
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly ICodeSetCommandService _codeSetCommandService;
        private readonly OverheadCostScheduleSpecialPasteRequest _request;

        public delegate CostScheduleItemSpecialPasteOperation Factory(Guid lockScope, OverheadCostScheduleSpecialPasteRequest request);

        public CostScheduleItemSpecialPasteOperation(IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            ICodeSetCommandService codeSetCommandService, Guid lockScope, OverheadCostScheduleSpecialPasteRequest request)
            : base(lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _codeSetCommandService = codeSetCommandService;
            _request = request;
        }

        public override ReversibleOperationResult OnExecute()
        {
            if (!_request.ItemSpecialPasteRequests.Any())
            {
                // An empty request is never sent to the server; Stop is returned and no undo
                // operation is built.
                return ReversibleOperationResult.Stop;
            }

            var response = _overheadCostScheduleCommandService.SpecialPaste(_request);

            if (!response.Success)
            {
                // The server's error messages, joined one per line, become the result, and no undo
                // operation is created.
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            if (response.IgnoredDataMessages?.Any() == true)
            {
                // Ignored data only raises a warning; the paste still completes and can be undone.
                Alert.OfWarning("Paste", string.Join(Environment.NewLine, response.IgnoredDataMessages));
            }

            if (response.CodeSetsPasteContext?.CodeSets?.Any() == true)
            {
                // Code sets come back in the paste response and are pasted afterwards through the
                // code set service; the response of that call is not checked.
                _codeSetCommandService.PasteCodeSets(new PasteCodeSetsRequest { PasteContext = response.CodeSetsPasteContext });
            }

            // ToList takes the server's inserted ids into a list of their own for the undo step.
            return new ReversibleOperationResult(new RemoveInsertedItemsOperation(_overheadCostScheduleCommandService, LockScope, response.InsertedItems.ToList()));
        }

        /// <summary>
        /// Removes the items the special paste inserted; a new paste is needed to insert them again.
        /// </summary>
        private sealed class RemoveInsertedItemsOperation : ReversibleOperationBase
        {
            private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
            private readonly List<Guid> _itemIds;

            public RemoveInsertedItemsOperation(IOverheadCostScheduleCommandService overheadCostScheduleCommandService, Guid lockScope, List<Guid> itemIds)
                : base(lockScope)
            {
                _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
                _itemIds = itemIds;
            }

            public override ReversibleOperationResult OnExecute()
            {
                if (!_itemIds.Any())
                {
                    // No inserted ids means there is nothing to delete, so no request is sent.
                    return ReversibleOperationResult.Stop;
                }

                var response = _overheadCostScheduleCommandService.RemoveScheduleItems(new RemoveOverheadScheduleItemsRequest { Ids = _itemIds.ToList() });

                // A rejected delete returns the server's reasons, joined one per line, as the
                // result.
                return response.Success
                    ? ReversibleOperationResult.Stop
                    : new ReversibleOperationResult(string.Join(Environment.NewLine, response.ReasonsWhyDeleteWasRejected));
            }
        }
    }
}
