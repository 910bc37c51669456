/*
 * Holds spread analysis results for direct cost schedule items: one result model per item id plus
 * a single summary model. Load fetches all results from the query service, builds new models
 * through the injected factory, swaps them into the dictionary under a lock and refreshes the
 * summary; the Items and SummaryResultModel getters call Load themselves whenever nothing is
 * loaded. SpreadChangedMessage merges pushed results into the existing models, nomination changes
 * update matching models in place, and any added, inserted or removed schedule items drop the
 * results and report the spread out of date, so the next read reloads. The lock serialises
 * whole-set swaps and in-place model updates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.Nominations;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Spread;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class SpreadResultsProvider : ISpreadResultsProvider,
        IHandle<SpreadChangedMessage>,
        IHandle<DirectCostScheduleItemsAddedMessage>,
        IHandle<DirectCostScheduleItemsInsertedMessage>,
        IHandle<DirectCostScheduleItemsRemovedMessage>,
        IHandle<BulkDirectCostSchedItemNominationChangedMessage>
    { 
        #region ** Member fields **

        private readonly ISpreadAnalysisQueryService _spreadAnalysisQueryService;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly DirectCostScheduleItemSpreadResultModel.Factory _directCostScheduleItemSpreadResultModelFactory;

        private bool _isLoaded;
        /// <summary>
        /// Created once and updated in place, so callers holding the reference from
        /// SummaryResultModel see later updates; Clear does not reset it.
        /// </summary>
        private readonly DirectCostScheduleSpreadSummaryModel _summaryModel = new DirectCostScheduleSpreadSummaryModel();

        private readonly ConcurrentDictionary<Guid, DirectCostScheduleItemSpreadResultModel> _itemSpreadResultsById =
            new ConcurrentDictionary<Guid, DirectCostScheduleItemSpreadResultModel>();

        /// <summary>
        /// Guards both the clear-and-refill in Load and each UpdateModel call, so a model is not
        /// changed while the set is being replaced.
        /// </summary>
        private readonly object _itemResultUpdateLock = new object();

        #endregion ** Member fields **

        #region ** Constructors **

        public SpreadResultsProvider(ISpreadAnalysisQueryService spreadAnalysisQueryService,
            IClientEventBroker clientEventBroker,
            DirectCostScheduleItemSpreadResultModel.Factory directCostScheduleItemSpreadResultModelFactory)
        {
            _spreadAnalysisQueryService = spreadAnalysisQueryService;
            _clientEventBroker = clientEventBroker;
            _directCostScheduleItemSpreadResultModelFactory = directCostScheduleItemSpreadResultModelFactory;
        }

        #endregion ** Constructors **

        #region ** ISpreadResultsProvider Implementation **

        public ClientInfrastructure.Interfaces.Spread.IDirectCostScheduleSummaryResultModel SummaryResultModel
        {
            get
            {
                // Lazy load with a token that is never cancelled, so the first read waits for the
                // service call to finish.
                if (!_isLoaded)
                    Load(new System.Threading.CancellationToken(false));

                return _summaryModel;
            }
        }

        public IEnumerable<DirectCostScheduleItemSpreadResultModel> Items
        {
            get
            {
                if (!_isLoaded)
                    Load(new System.Threading.CancellationToken(false));

                return _itemSpreadResultsById.Values;
            }
        }

        /// <summary>
        /// Reads the field directly; unlike the setters in other providers, no status message is
        /// published here.
        /// </summary>
        public bool IsLoaded => _isLoaded;

        public void Clear()
        {
            _itemSpreadResultsById.Clear();
            // Only the item models and the flag are reset; the summary keeps its last values until
            // the next Load or spread change.
            _isLoaded = false;
        }

        public void Load(System.Threading.CancellationToken cancelToken)
        {
            var request = new GetSpreadResultsRequest();
            // The service is called before the token is checked, so a cancelled Load still waits
            // for the whole response but then changes nothing.
            var spreadResultsDto = _spreadAnalysisQueryService.GetSpreadResults(request)
                .SpreadResults;

            if (cancelToken.IsCancellationRequested)
                return;

            /// Load New Item Spread Results
            var newItemSpreadResultsById = spreadResultsDto.ItemSpreadResults
                .Select(i => _directCostScheduleItemSpreadResultModelFactory(i))
                .ToDictionaryWithCapacity(
                    k => k.Id,
                    v => v);

            // New models are built above, outside the lock, so readers keep the old set while the
            // factory runs; a cancel here discards them.
            if (cancelToken.IsCancellationRequested)
                return;

            // Clear and refill sit in one locked section, so no locked UpdateModel runs between
            // them.
            lock (_itemResultUpdateLock)
            {
                _itemSpreadResultsById.Clear();
                _itemSpreadResultsById.AddRange(newItemSpreadResultsById);
            }

            /// Update Summary Results
            _summaryModel.UpdateFromDto(spreadResultsDto.SummaryResults);

            // Set after the summary update, so IsLoaded true means items and summary both came
            // from this response.
            _isLoaded = true;
        }
        #endregion ** ISpreadResultsProvider Implementation **

        #region ** IHandle Messages **

        /// <summary>
        /// An empty result set leaves the held results and summary as they are, and no
        /// SpreadResultItemModelsChangedClientMessage is published in that case.
        /// </summary>
        public void Handle(SpreadChangedMessage message)
        {
            // The spread reports listen for this; it goes out even when no item results came.
            _clientEventBroker.PublishClientMessage(new Events.Messages.SpreadChangedClientMessage(message.HasSpreadBeenPerformed));

            if (message.Results.ItemSpreadResults.None())
                return;

            foreach (var resultDto in message.Results.ItemSpreadResults)
            {
                // The factory argument is evaluated on every pass, even for ids already held; for
                // a held id the existing model is updated in place under the lock and kept, so
                // references held elsewhere stay valid.
                _itemSpreadResultsById.AddOrUpdate(resultDto.Id, _directCostScheduleItemSpreadResultModelFactory(resultDto),
                    (id, model) =>
                    {
                        lock (_itemResultUpdateLock)
                        {
                            model.UpdateModel(resultDto);
                            return model;
                        }
                    });
            }

            // Example: held ids {A, B, C} and received {B, D}; the loop updated B and added D, and
            // the predicate below matches A and C, the ids not received.
            var receivedSpreadResultIds = message.Results.ItemSpreadResults
                .Select(j => j.Id)
                .ToArray();
            _itemSpreadResultsById.Remove(i => !receivedSpreadResultIds.Contains(i.Key));

            _summaryModel.UpdateFromDto(message.Results.SummaryResults);

            // Sent only when results were present, after both the items and the summary are
            // updated.
            _clientEventBroker.PublishClientMessage(new SpreadResultItemModelsChangedClientMessage());
        }

        public void Handle(BulkDirectCostSchedItemNominationChangedMessage message)
        {
            // With no changed items nothing is updated and no nomination message goes out.
            if (message.ChangedItems.None())
                return;

            foreach (var changedNominationItem in message.ChangedItems)
            {
                // Ids without a held result model are skipped, yet they still appear in the
                // published set below.
                if (_itemSpreadResultsById.TryGetValue(changedNominationItem.Key, out var foundResultModel))
                {
                    lock (_itemResultUpdateLock)
                    {
                        foundResultModel.UpdateModel(changedNominationItem.Value);
                    }
                }
            }

            // Built from every key in the message, not only those that matched a held model.
            _clientEventBroker.PublishClientMessage(new SpreadNominationsInformationChangedClientMessage(
                new System.Collections.Generic.HashSet<Guid>(message.ChangedItems.Keys)));
        }

        public void Handle(DirectCostScheduleItemsAddedMessage message)
        {
            // Clearing sets IsLoaded false, so the next read of Items or SummaryResultModel
            // reloads from the service; the insert and remove handlers below do the same.
            Clear();
            PublishSpreadOutOfDateMessage();
        }

        public void Handle(DirectCostScheduleItemsInsertedMessage message)
        {
            Clear();
            PublishSpreadOutOfDateMessage();
        }

        public void Handle(DirectCostScheduleItemsRemovedMessage message)
        {
            Clear();
            PublishSpreadOutOfDateMessage();
        }

        private void PublishSpreadOutOfDateMessage()
        {
            _clientEventBroker.PublishClientMessage(new SpreadOutOfDateClientMessage());
        }

        #endregion ** IHandle Messages **
    }
}
