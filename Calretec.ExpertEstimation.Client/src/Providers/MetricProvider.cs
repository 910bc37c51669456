/*
 * Keeps an in-memory cache of metric data models keyed by id and keeps it in step with server-side
 * changes. Load fetches every metric through the query service, translates each one and reports
 * Loading, Loaded or Failed status on the client event broker. Each broker message handler then
 * patches the matching cached models in place and republishes a client message that carries only
 * the ids it found. Two request handlers answer client queries straight from the same cache:
 * whether a name is free, and the full metric list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Models.Metrics;
using Calretec.ExpertEstimation.Client.Translation.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Metrics;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Client.Providers
{
	public class MetricProvider : IMetricProvider,
								  IHandle<MetricAddedMessage>,
								  IHandle<MetricsCalculatedMessage>,
								  IHandle<MetricsRemovedMessage>,
								  IHandle<MetricNameChangedMessage>,
                                  IHandle<MetricDescriptionChangedMessage>,
                                  IHandle<MetricMinimumChangedMessage>,
                                  IHandle<MetricMaximumChangedMessage>,
                                  IHandle<MetricResultTypeChangedMessage>,
                                  IHandle<MetricCalculationSheetChangedMessage>,
                                  IHandle<IsNameAvailableClientRequest>,
                                  IHandle<ClientInfrastructure.Events.Requests.Metrics.GetMetricsRequest>
	{
		private readonly IClientEventBroker _clientEventBroker;
		private readonly IMetricQueryService _metricQueryService;

		private bool _isLoaded;
		/// <summary>
		/// Shared by every handler and by Load, so reads and writes can happen on different
		/// threads.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, MetricDataModel> _items = new ConcurrentDictionary<Guid, MetricDataModel>();
		/// <summary>
		/// Serialises AddItems so that its check for existing ids and the insert that follows
		/// cannot interleave with another call.
		/// </summary>
		private readonly object _addItemsLock = new object();

		public MetricProvider(IClientEventBroker clientEventBroker, 
							  IMetricQueryService metricQueryService)
		{
			_clientEventBroker = clientEventBroker;
			_metricQueryService = metricQueryService;
		}

		/// <summary>
		/// ConcurrentDictionary.Values returns a point-in-time copy, so later adds or removes do
		/// not show up in a sequence already taken.
		/// </summary>
		public IEnumerable<MetricDataModel> Items => _items.Values;

		public IEnumerable<MetricDataModel> GetModelsForIds(IEnumerable<Guid> ids)
		{
			// Ids with no cached model are dropped rather than returned as null, and the result
			// follows dictionary order, not the order of ids.
			return _items.Where(i => ids.Contains(i.Key)).Select(i => i.Value).ToArray();
		}

		public MetricDataModel GetModelForId(Guid id)
		{
			// An unknown id gives the default, null, instead of throwing.
			return _items.GetValueOrDefault(id);
		}

        public IEnumerable<MetricDataModel> GetMetrics()
        {
            return Items.ToArray();
        }

        public void Handle(MetricAddedMessage message)
		{
			var metric = MetricsClientTranslation.ToDataModel(message.Metric);

			// Stores the translated metric under its own Id, then announces the new count.
			_items.AddOrUpdate(metric.Id, metric);
			OnCountChanged();
		}

		public void Handle(MetricsCalculatedMessage message)
		{
			var updatedIds = new HashSet<Guid>();

			// Ids that are not cached are skipped, so the published message lists only models that
			// really changed; it is still sent when that list is empty.
			foreach (KeyValuePair<Guid, decimal?> pair in message.UpdatedTotalsByMetricId)
			{
				if (!_items.TryGetValue(pair.Key, out MetricDataModel metricData)) { continue; }

				metricData.Result = pair.Value;

				updatedIds.Add(pair.Key);
			}

			_clientEventBroker.PublishClientMessage(new MetricResultChangedClientMessage(updatedIds.ToArray()));
		}

		public void Handle(MetricDescriptionChangedMessage message)
		{
			var updatedIds = new HashSet<Guid>();

			foreach (KeyValuePair<Guid, string> pair in message.UpdatedDescriptionValuesById)
			{
				if (!_items.TryGetValue(pair.Key, out MetricDataModel metric)) { continue; }

				metric.Description = pair.Value;

				updatedIds.Add(pair.Key);
			}

			_clientEventBroker.PublishClientMessage(new MetricDescriptionChangedClientMessage(updatedIds.ToArray()));
		}

        public void Handle(MetricMaximumChangedMessage message)
        {
            var updatedIds = new HashSet<Guid>();

            foreach (KeyValuePair<Guid, decimal?> pair in message.UpdatedMaximumValuesById)
            {
                if (!_items.TryGetValue(pair.Key, out MetricDataModel metricData)) { continue; }

                metricData.Maximum = pair.Value;
                updatedIds.Add(pair.Key);
            }

			_clientEventBroker.PublishClientMessage(new MetricMaximumChangedClientMessage(updatedIds.ToArray()));
		}

        public void Handle(MetricMinimumChangedMessage message)
        {
            var updatedIds = new HashSet<Guid>();

            foreach (KeyValuePair<Guid, decimal?> pair in message.UpdatedMinimumValuesById)
            {
                if (!_items.TryGetValue(pair.Key, out MetricDataModel metricData)) { continue; }

                metricData.Minimum = pair.Value;
                updatedIds.Add(pair.Key);
            }

			_clientEventBroker.PublishClientMessage(new MetricMinimumChangedClientMessage(updatedIds.ToArray()));
		}

		public void Handle(MetricNameChangedMessage message)
		{
			var updatedIds = new HashSet<Guid>();

			foreach (KeyValuePair<Guid, string> pair in message.UpdatedMetricNameById)
			{
				if (!_items.TryGetValue(pair.Key, out MetricDataModel metric)){continue;}

				metric.Name = pair.Value;

				updatedIds.Add(pair.Key);
			}

			_clientEventBroker.PublishClientMessage(new MetricNameChangedClientMessage(updatedIds.ToArray()));
		}

        public void Handle(MetricResultTypeChangedMessage message)
        {
            var updatedIds = new HashSet<Guid>();

            foreach (var pair in message.UpdatedResultTypeValuesById)
            {
                if (!_items.TryGetValue(pair.Key, out MetricDataModel metric)) { continue; }

                metric.ResultType = pair.Value;

                updatedIds.Add(pair.Key);
            }

            // Publishes MetricNameChangedClientMessage with the ids whose ResultType was set.
            _clientEventBroker.PublishClientMessage(new MetricNameChangedClientMessage(updatedIds.ToArray()));
        }

        public void Handle(MetricsRemovedMessage message)
		{
			// Only the ids of the removed DTOs are used; any id not in the cache is ignored.
			var ids = message.Metrics.Select(dto => dto.Id).ToArray();
			RemoveMetrics(ids);

			OnCountChanged();
		}

		public bool IsLoaded
		{
			get => _isLoaded;
			// Each assignment publishes a status, and false always reports Failed, including when
			// Clear resets the provider.
			private set
			{
				_isLoaded = value;
				_clientEventBroker.PublishClientMessage(_isLoaded
															? new MetricProviderLoadedStatusChangedClientMessage(ClientInfrastructure.Enums.ProviderLoadedStatus.Loaded)
															: new MetricProviderLoadedStatusChangedClientMessage(ClientInfrastructure.Enums.ProviderLoadedStatus.Failed));
			}
		}

		public void Clear()
		{
			_items.Clear();
			IsLoaded = false;
		}

		/// <summary>
		/// Cancellation is checked only once, before the service call; once the fetch has started
		/// the load runs to completion.
		/// </summary>
		public void Load(CancellationToken cancelToken)
		{
			_clientEventBroker.PublishClientMessage(
				new MetricProviderLoadedStatusChangedClientMessage(ClientInfrastructure.Enums.ProviderLoadedStatus.Loading));

			if (cancelToken.IsCancellationRequested)
			{
				IsLoaded = false;
				return;
			}

			GetMetricsResponse response = _metricQueryService.GetMetrics(new WebServices.Metrics.GetMetricsRequest());
			// On a reload the old cache is cleared only after the new response arrives, so the old
			// data stays readable during the fetch. Clear reports Failed, so Loading is published
			// again right after it.
			if (IsLoaded)
			{
				Clear();
				_clientEventBroker.PublishClientMessage(
					new MetricProviderLoadedStatusChangedClientMessage(ClientInfrastructure.Enums.ProviderLoadedStatus.Loading));
			}

			MetricDataModel[] models = response.Metrics.Select(dto => MetricsClientTranslation.ToDataModel(dto)).ToArray();

			AddItems(models);
			IsLoaded = true;
		}

		private void AddItems(MetricDataModel[] models)
		{
			lock (_addItemsLock)
			{
				// A model whose Id is already cached is kept as it is and not overwritten.
				_items.AddRange(models.Where(m => !_items.ContainsKey(m.Id)).ToDictionaryWithCapacity(m => m.Id));
			}
		}

		private void RemoveMetrics(Guid[] ids)
		{
			KeyValuePair<Guid, MetricDataModel>[] remove = 
				_items
					.Where(c => ids.Contains(c.Key))
					.ToArray();

			_items.RemoveRange(remove);
		}

		private void OnCountChanged()
		{
			_clientEventBroker.PublishClientMessage(new MetricsCountChangedClientMessage(Items.Count()));
		}

		public void Handle(MetricCalculationSheetChangedMessage message)
		{
			// A sheet change for an uncached metric is dropped without any client message.
			if (!_items.TryGetValue(message.MetricId, out MetricDataModel metricData)) { return; }

			MetricCalculationSheetDataModel sheet = MetricsClientTranslation.ToDataModel(message.CalculationSheet);

			metricData.CalculationSheet = sheet;

			_clientEventBroker.PublishClientMessage(new MetricCalculationSheetChangedClientMessage(metricData.Id));
		}

		public void Handle(IsNameAvailableClientRequest clientRequest)
		{
			// Once another handler has marked the name as taken, the request is left untouched,
			// including its IsHandled flag.
			if (!clientRequest.IsUnique) { return; }

			// The metric being renamed is left out, so keeping its own name counts as available.
			// For example, with A "Cost" and B "Time", a request for A with "Cost" stays unique,
			// while "Time" flips IsUnique to false.
			IEnumerable<MetricDataModel> publicMetrics = Items.Where(metric => metric.Id != clientRequest.Id);
			// Names are compared with exact, case-sensitive string equality.
			if (publicMetrics.Any(peer => peer.Name == clientRequest.TargetValue)) { clientRequest.IsUnique = false; }
			clientRequest.IsHandled = true;
		}

		public void Handle(ClientInfrastructure.Events.Requests.Metrics.GetMetricsRequest message)
		{
			// Hands back an array copy, so the caller's list does not change as the cache changes.
			message.Metrics = Items.Cast<IMetricModel>().ToArray();
			message.IsHandled = true;
		}
	}
}
