/*
 * Sends base-rate and sell-rate sync requests for linked base resources in one service call under
 * this lock scope. Each instance holds two pairs of lists: the requests to send and the requests
 * that reverse them. The undo is another instance of this class with each pair swapped. For
 * forward lists F and reverse lists R, the operation sends F and undoes with (R, F), whose own
 * undo is (F, R) again. The lists are shared by reference among these instances, not copied.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Writes the named cells' values into the linked base and sell rates. Undo writes the old
    /// rates back, and its own undo the synced ones again.
    /// </summary>
    public class SyncLinkedBaseResourceRatesOperation : ReversibleOperationBase
    {
        /// <summary>
        /// The parameter order is request, then undo request, for base rates, and the same for sell
        /// rates; OnExecute relies on that order when it swaps them.
        /// </summary>
        public delegate SyncLinkedBaseResourceRatesOperation Factory(Guid lockScope,
            List<SyncLinkedBaseResourceBaseRateRequest> baseRateRequests,
            List<SyncLinkedBaseResourceBaseRateRequest> baseRateUndoRequests,
            List<SyncLinkedBaseResourceSellRateRequest> sellRateRequests,
            List<SyncLinkedBaseResourceSellRateRequest> sellRateUndoRequests);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly Factory _undoFactory;
        private readonly List<SyncLinkedBaseResourceBaseRateRequest> _baseRateRequests;
        private readonly List<SyncLinkedBaseResourceBaseRateRequest> _baseRateUndoRequests;
        private readonly List<SyncLinkedBaseResourceSellRateRequest> _sellRateRequests;
        private readonly List<SyncLinkedBaseResourceSellRateRequest> _sellRateUndoRequests;

        public SyncLinkedBaseResourceRatesOperation(IResourceCommandService resourceCommandService,
            Factory undoFactory,
            Guid lockScope,
            List<SyncLinkedBaseResourceBaseRateRequest> baseRateRequests,
            List<SyncLinkedBaseResourceBaseRateRequest> baseRateUndoRequests,
            List<SyncLinkedBaseResourceSellRateRequest> sellRateRequests,
            List<SyncLinkedBaseResourceSellRateRequest> sellRateUndoRequests) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _undoFactory = undoFactory;
            _baseRateRequests = baseRateRequests;
            _baseRateUndoRequests = baseRateUndoRequests;
            _sellRateRequests = sellRateRequests;
            _sellRateUndoRequests = sellRateUndoRequests;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Only the forward lists are sent; the undo lists pass untouched to the next instance.
            _resourceCommandService.SyncLinkedBaseResourceRates(new SyncLinkedBaseResourceRatesRequest
            {
                LockScope = LockScope,
                BaseRateRequests = _baseRateRequests,
                SellRateRequests = _sellRateRequests
            });

            // Each pair is swapped: the undo's requests are this operation's undo lists, and its
            // undo lists are this operation's requests.
            return new ReversibleOperationResult(_undoFactory(LockScope, _baseRateUndoRequests, _baseRateRequests, _sellRateUndoRequests, _sellRateRequests));
        }
    }
}
