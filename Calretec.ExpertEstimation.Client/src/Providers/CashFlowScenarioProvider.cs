/*
 * Keeps an in-memory list of the open project's cash flow scenarios, together with side tables for
 * each scenario's options and the project's calendars. Load reads both from the query services
 * under a lock and publishes Loading, Loaded or Initial status as it goes. After that, server
 * messages add, remove or edit scenarios in place. Each message takes the lock only for its own
 * step, and count or active-scenario client messages are published after the lock is released. The
 * escalation properties read the active scenario's options from the side table, because the
 * scenario models themselves carry only the resolved calendar.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Holds the open project's cash flow scenarios, loaded from the cash flow query service with the
    /// project's calendars, and kept current from the server's scenario messages. The escalation
    /// flags are those of the active scenario's options.
    /// </summary>
    public class CashFlowScenarioProvider : ICashFlowScenarioProvider,
        IHandle<CashFlowScenarioCreatedMessage>,
        IHandle<CashFlowScenariosDeletedMessage>,
        IHandle<CashFlowScenarioNameChangedMessage>,
        IHandle<CashFlowScenarioDescriptionChangedMessage>,
        IHandle<CashFlowScenarioIsActiveChangedMessage>,
        IHandle<CashFlowScenarioOptionsChangedMessage>,
        IHandle<CashFlowScenarioCalendarChangedMessage>,
        IHandle<ProjectCalendarsChangedMessage>
    {
        private readonly ICashFlowQueryService _cashFlowQueryService;
        private readonly IProjectQueryService _projectQueryService;
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Options for each scenario id. CreateModel and the options-changed handler write entries
        /// here, and deletion removes them. The escalation flags and calendar lookups read this
        /// table, not the models.
        /// </summary>
        private readonly Dictionary<Guid, CashFlowScenarioOptionsDto> _optionsByScenarioId = new Dictionary<Guid, CashFlowScenarioOptionsDto>();
        /// <summary>
        /// Calendars by id, filled by Load and merged by the calendars-changed handler. Only Clear
        /// empties this table; scenario deletion leaves it alone.
        /// </summary>
        private readonly Dictionary<Guid, CalendarDto> _calendarsById = new Dictionary<Guid, CalendarDto>();
        /// <summary>
        /// One lock covers Items and both dictionaries, so a scenario and its options entry are
        /// added or removed together.
        /// </summary>
        private readonly object _scenariosLock = new object();
        private bool _isLoaded;

        public CashFlowScenarioProvider(ICashFlowQueryService cashFlowQueryService, IProjectQueryService projectQueryService,
            IClientEventBroker clientEventBroker)
        {
            _cashFlowQueryService = cashFlowQueryService;
            _projectQueryService = projectQueryService;
            _clientEventBroker = clientEventBroker;
        }

        public BindableCollectionEx<CashFlowScenarioModel> Items { get; } = new BindableCollectionEx<CashFlowScenarioModel>(false);

        /// <summary>
        /// Every assignment publishes a status message, even when the value does not change.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            private set
            {
                _isLoaded = value;
                _clientEventBroker.PublishClientMessage(new CashFlowScenarioProviderLoadedStatusChangedClientMessage(
                    _isLoaded ? ProviderLoadedStatus.Loaded : ProviderLoadedStatus.Initial));
            }
        }

        /// <summary>
        /// Any missing link in the chain gives false: no active scenario, no stored options, or
        /// options without escalation settings.
        /// </summary>
        public bool IsEscalationEnabled => GetActiveScenarioOptions()?.EscalationOptions?.IsEscalationEnabled ?? false;

        /// <summary>
        /// Escalation counts in sell values only while escalation itself is enabled.
        /// </summary>
        public bool IsEscalationIncludedInSell
        {
            get
            {
                var escalationOptions = GetActiveScenarioOptions()?.EscalationOptions;
                // For example, enabled false with included true gives false; only both true gives
                // true.
                return escalationOptions != null && escalationOptions.IsEscalationEnabled && escalationOptions.IsEscalationIncludedInSellValues;
            }
        }

        /// <summary>
        /// Null when no scenario is active.
        /// </summary>
        public CashFlowScenarioModel GetActiveCashFlowScenario()
        {
            lock (_scenariosLock)
            {
                // If several scenarios are flagged active, the first in list order is returned.
                return Items.FirstOrDefault(s => s.IsActive)!;
            }
        }

        public void Clear()
        {
            lock (_scenariosLock)
            {
                Items.Clear();
                _optionsByScenarioId.Clear();
                _calendarsById.Clear();
            }

            // This is set outside the lock and publishes Initial, even when the provider was
            // already unloaded.
            IsLoaded = false;
        }

        /// <summary>
        /// A cancelled load leaves the provider empty and not loaded.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            // Clear has already published Initial. A load cancelled at this point returns before
            // any Loading status goes out.
            Clear();
            if (cancelToken.IsCancellationRequested)
                return;

            // Loading is published before the two service calls, which run synchronously and do
            // not take the token.
            _clientEventBroker.PublishClientMessage(new CashFlowScenarioProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus.Loading));

            // A missing properties object, cash flow section or calendar list all give no
            // calendars, so every scenario later resolves to a null calendar.
            var calendars = _projectQueryService.GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties?.CashFlow?.Calendars
                            ?? new List<CalendarDto>();
            var scenarios = _cashFlowQueryService.GetAllScenarios(new GetAllCashFlowScenariosRequest()).CashFlowScenarios;

            // Cancellation during the service calls throws away both results and publishes Initial
            // again.
            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            lock (_scenariosLock)
            {
                // Calendars must be stored before the models are built, because CreateModel
                // resolves each scenario's calendar from this table.
                foreach (var calendar in calendars)
                {
                    _calendarsById[calendar.Id] = calendar;
                }

                // ToArray runs CreateModel for every DTO, filling the options table, before a
                // single AddRange changes Items.
                Items.AddRange(scenarios.Select(CreateModel).ToArray());
            }

            IsLoaded = true;
        }

        private CashFlowScenarioModel CreateModel(CashFlowScenarioDto dto)
        {
            // The entry is overwritten for a repeated id, and null options are stored as they are.
            _optionsByScenarioId[dto.Id] = dto.ScenarioOptions;
            return new CashFlowScenarioModel(dto, GetCalendar(dto.ScenarioOptions));
        }

        private CalendarDto GetCalendar(CashFlowScenarioOptionsDto? options)
        {
            // Null options, or a calendar id not in the table, give null.
            return options != null && _calendarsById.TryGetValue(options.CalendarId, out var calendar) ? calendar : null!;
        }

        private CashFlowScenarioOptionsDto? GetActiveScenarioOptions()
        {
            lock (_scenariosLock)
            {
                var active = Items.FirstOrDefault(s => s.IsActive);
                // An active scenario with no options entry gives null, which the escalation
                // properties treat as disabled.
                return active != null && _optionsByScenarioId.TryGetValue(active.Id, out var options) ? options : null;
            }
        }

        private CashFlowScenarioModel? GetScenario(Guid scenarioId)
        {
            lock (_scenariosLock)
            {
                return Items.FirstOrDefault(s => s.Id == scenarioId);
            }
        }

        public void Handle(CashFlowScenarioCreatedMessage message)
        {
            int count;
            lock (_scenariosLock)
            {
                // A repeated creation for an id already in the list is ignored and publishes
                // nothing.
                if (Items.Any(s => s.Id == message.Scenario.Id))
                    return;

                Items.Add(CreateModel(message.Scenario));
                // The count is captured inside the lock, so the message sent after the lock
                // reports the size right after this add.
                count = Items.Count;
            }

            _clientEventBroker.PublishClientMessage(new CashFlowScenariosCountChangedClientMessage(count));
            // Other scenarios' active flags are not touched here; only a message is published.
            if (message.Scenario.IsActive)
                _clientEventBroker.PublishClientMessage(new ActiveCashFlowScenarioChangedClientMessage());
        }

        public void Handle(CashFlowScenariosDeletedMessage message)
        {
            // Ids not in the list simply match nothing.
            var deletedIds = new HashSet<Guid>(message.Scenarios.Select(s => s.Id));
            CashFlowScenarioModel[] removed;
            int count;
            lock (_scenariosLock)
            {
                // ToArray fixes the matches before RemoveRange changes Items.
                removed = Items.Where(s => deletedIds.Contains(s.Id)).ToArray();
                Items.RemoveRange(removed);
                foreach (var scenario in removed)
                {
                    _optionsByScenarioId.Remove(scenario.Id);
                }

                count = Items.Count;
            }

            // When nothing matched, no count or active message is sent.
            if (removed.Length == 0)
                return;

            _clientEventBroker.PublishClientMessage(new CashFlowScenariosCountChangedClientMessage(count));
            // This reads each removed model's flag as it was at removal, so deleting the active
            // scenario announces a change.
            if (removed.Any(s => s.IsActive))
                _clientEventBroker.PublishClientMessage(new ActiveCashFlowScenarioChangedClientMessage());
        }

        public void Handle(CashFlowScenarioNameChangedMessage message)
        {
            // Unknown ids are ignored, and the name is set without taking the lock.
            var scenario = GetScenario(message.ScenarioId);
            if (scenario != null)
                scenario.Name = message.ScenarioName;
        }

        public void Handle(CashFlowScenarioDescriptionChangedMessage message)
        {
            var scenario = GetScenario(message.ScenarioId);
            if (scenario != null)
                scenario.Description = message.ScenarioDescription;
        }

        /// <summary>
        /// One scenario is active at a time: activating one clears the flag on the others.
        /// </summary>
        public void Handle(CashFlowScenarioIsActiveChangedMessage message)
        {
            var scenario = GetScenario(message.ScenarioId);
            // An unknown id, or a flag that already matches, publishes nothing.
            if (scenario == null || scenario.IsActive == message.IsActive)
                return;

            lock (_scenariosLock)
            {
                if (message.IsActive)
                {
                    // Only flags change during this loop, not the collection, so enumerating Items
                    // here is valid.
                    foreach (var other in Items.Where(s => s.IsActive))
                    {
                        other.IsActive = false;
                    }
                }

                scenario.IsActive = message.IsActive;
            }

            // The message is sent for deactivation as well as activation.
            _clientEventBroker.PublishClientMessage(new ActiveCashFlowScenarioChangedClientMessage());
        }

        public void Handle(CashFlowScenarioOptionsChangedMessage message)
        {
            var scenario = GetScenario(message.ScenarioId);
            // Null options are ignored, so this handler never stores a null entry.
            if (scenario == null || message.ScenarioOptions == null)
                return;

            lock (_scenariosLock)
            {
                _optionsByScenarioId[scenario.Id] = message.ScenarioOptions;
                // If the new calendar id is not in the table, the scenario keeps its current
                // calendar.
                scenario.Calendar = GetCalendar(message.ScenarioOptions) ?? scenario.Calendar;
            }
        }

        public void Handle(CashFlowScenarioCalendarChangedMessage message)
        {
            var scenario = GetScenario(message.ScenarioId);
            // The calendar is set directly; neither the calendar table nor the stored options
            // change.
            if (scenario != null)
                scenario.Calendar = message.Calendar;
        }

        /// <summary>
        /// Scenarios keep their calendar when their calendar is not among the changed ones.
        /// </summary>
        public void Handle(ProjectCalendarsChangedMessage message)
        {
            lock (_scenariosLock)
            {
                foreach (var calendar in message.Calendars)
                {
                    // This is a merge: calendars missing from the message stay in the table.
                    _calendarsById[calendar.Id] = calendar;
                }

                foreach (var scenario in Items)
                {
                    // For example, the message holds X and Y; a scenario whose options name X gets
                    // the new X object, while one on Z is skipped.
                    if (_optionsByScenarioId.TryGetValue(scenario.Id, out var options) && message.Calendars.Any(c => c.Id == options.CalendarId))
                        scenario.Calendar = GetCalendar(options);
                }
            }
        }
    }
}
