/*
 * Keeps a client-side cache of report configurations keyed by Id, filled in one pass from the
 * query service and then kept current by added and removed messages. Load clears the cache first,
 * so every reload starts from empty, and status messages go out through the client event broker as
 * the state moves from not loaded to loading to loaded. The two handlers edit the same dictionary
 * and then announce a configuration change, so they work whether or not Load has run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.ReportConfigurations.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.ReportConfigurations;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public sealed class ReportConfigurationsProvider : IReportConfigurationsProvider,
        IHandle<ReportConfigurationAddedMessage>,
        IHandle<ReportConfigurationsRemovedMessage>
    {
        #region **Member fields**
        private readonly IReportConfigurationsQueryService _reportConfigurationsQueryService;
        private readonly IClientEventBroker _clientEventBroker;

        /// <summary>
        /// Backing field for IsLoaded; it is set through the property so that each change also
        /// publishes a status message.
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// Concurrent so that Handle calls and Load can touch it from different threads without
        /// extra locking.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ReportConfigurationDto> _configurations =
            new ConcurrentDictionary<Guid, ReportConfigurationDto>();
        #endregion **Member fields**

        #region **Constructors**
        public ReportConfigurationsProvider(IReportConfigurationsQueryService reportConfigurationsQueryService,
            IClientEventBroker clientEventBroker)
        {
            _reportConfigurationsQueryService = reportConfigurationsQueryService;
            _clientEventBroker = clientEventBroker;
        }
        #endregion **Constructors**

        #region **IReportConfigurationsProvider Implementation**
        public bool IsLoaded
        {
            get => _isLoaded;
            // Every assignment publishes, even when the value is unchanged, so Clear announces
            // NotLoaded each time it runs.
            private set
            {
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(_isLoaded
                    ? new ReportConfigurationProviderLoadingStatusChangedClientMessage(Enums.ProviderLoadedStatus.Loaded)
                    : new ReportConfigurationProviderLoadingStatusChangedClientMessage(Enums.ProviderLoadedStatus.NotLoaded));
            }
        }

        public void Clear()
        {
            _configurations.Clear();
            IsLoaded = false;
        }

        public void Load(System.Threading.CancellationToken cancelToken)
        {
            // Clearing first means a cancelled load leaves an empty cache marked NotLoaded rather
            // than stale data marked Loaded.
            Clear();

            // Cancellation is checked only here; once the request is sent, the load runs to the
            // end.
            if (cancelToken.IsCancellationRequested)
                return;

            _clientEventBroker.PublishClientMessage(new ReportConfigurationProviderLoadingStatusChangedClientMessage(Enums.ProviderLoadedStatus.Loading));

            var reportConfigurationsRequest = new GetAllReportConfigurationDtosRequest();
            var reportConfigurationsResponse = _reportConfigurationsQueryService.GetAllReportConfigurationDtos(reportConfigurationsRequest);

            foreach (var reportConfigurationDto in reportConfigurationsResponse.ReportConfigurations.Configurations)
            {
                // TryAdd keeps the first DTO for a given Id and skips any later duplicate in the
                // response.
                _configurations.TryAdd(reportConfigurationDto.Id, reportConfigurationDto);
            }

            // Loaded is announced only after every item is added, so listeners see the full set.
            IsLoaded = true;
        }

        /// <summary>
        /// Values returns a snapshot of the dictionary taken when the property is read.
        /// </summary>
        public IEnumerable<ReportConfigurationDto> Configurations => _configurations.Values;
        #endregion **IReportConfigurationsProvider Implementation**

        #region **IHandle Implementation**
        public void Handle(ReportConfigurationAddedMessage message)
        {
            var configurationDto = message.Dto;
            // A configuration whose Id is already held is ignored, yet the change message below is
            // still published.
            _configurations.TryAdd(configurationDto.Id, configurationDto);

            _clientEventBroker.PublishClientMessage(new ConfigurationChangedClientMessage());
        }

        public void Handle(ReportConfigurationsRemovedMessage message)
        {
            foreach (var idRemoved in message.Ids)
            {
                // Ids not in the cache are skipped without error.
                _configurations.TryRemove(idRemoved, out _);
            }

            _clientEventBroker.PublishClientMessage(new ConfigurationChangedClientMessage());
        }
        #endregion **IHandle Implementation**
    }
}
