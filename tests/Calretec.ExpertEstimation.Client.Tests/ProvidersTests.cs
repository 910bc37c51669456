/*
 * Unit tests of the client's providers, each built directly on a real ClientEventBroker with its
 * server services faked by Castle DynamicProxy. The Service helpers create interface proxies
 * handled by Answer, which records every call's arguments and returns the first configured
 * response whose type fits the method's return type, so one fake can serve any operation returning
 * that type. Tests subscribe the provider and a Handler to the broker, publish a server message or
 * a client request, then check the provider's state. Where a client message is expected, they wait
 * on the Handler's event with a timeout rather than assume delivery is synchronous.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.Client.Providers.Units.Managers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UserDefinedColumns;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Dtos.Units.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Metrics;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The client's data providers: what they load from the server's query services and how the
    /// server's messages, delivered through the client's event broker, keep them current.
    /// </summary>
    public class ProvidersTests
    {
        /// <summary>
        /// A single generator is shared by every fake in the class.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own broker, built
        /// with no interceptors.
        /// </summary>
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);

        [Fact]
        public void UnitsOfAnAreaAreThePolicyUnitsWhereThePolicyIsEnforced()
        {
            // Resource units m and kg, take-off unit ea, and an enforced server policy that allows
            // only t for base resources.
            var unitsInfo = new UnitsInfoDto
            {
                ResourceUnits = new List<string> { "m", "kg" },
                TakeOffUnits = new List<string> { "ea" },
                PolicyUnits = new ServerPoliciesUnitsConfigurationDto
                {
                    EnforceBaseResourceServerUnitPolicies = true,
                    Units = new List<ServerPoliciesUnitDto> { new ServerPoliciesUnitDto { UnitName = "t", AvailableToBaseResources = true } }
                }
            };
            // Any method returning GetUnitsResponse receives unitsInfo; every other method of the
            // fake returns null.
            var query = Service<IUnitsQueryService>(new GetUnitsResponse { UnitsInfo = unitsInfo });
            // The lazy list of managers is empty, so the ServerPolicyUnitsManager is the only
            // manager passed in.
            var provider = new UnitsProvider(_broker, query, new Lazy<IEnumerable<IUnitsManager>>(() => new IUnitsManager[0]), new ServerPolicyUnitsManager());

            provider.Load(CancellationToken.None);

            // With the policy enforced, the resource area offers only t rather than m or kg, while
            // take-off units are unaffected.
            Assert.Equal(new[] { "t" }, provider.GetUnitsAvailableInArea(UnitsSection.Resource));
            Assert.Equal(new[] { "ea" }, provider.GetUnitsAvailableInArea(UnitsSection.TakeOff));
            // AllResourceUnits still lists the resource units, in sorted order (kg, m) even though
            // they were given as m, kg.
            Assert.Equal(new[] { "kg", "m" }, provider.AllResourceUnits);
            // Resource | Labor: the group resources' policy is not enforced.
            Assert.False(provider.IsPolicyEnforcedForSection(UnitsSection.Resource | UnitsSection.Labor));
        }

        [Fact]
        public void ProjectsListFollowsTheServersProjectMessages()
        {
            // A root folder and one child; GetFolders is expected to list only Roads, leaving out
            // the root.
            var root = new ProjectFolderDto { Id = Guid.NewGuid(), Name = "Projects", IsRoot = true };
            var folder = new ProjectFolderDto { Id = Guid.NewGuid(), Name = "Roads", ParentId = root.Id };
            // One fake answers both the projects query and the folders query, each chosen by
            // return type.
            var query = Service<IProjectManagementQueryService>(
                new GetProjectsResponse { ProjectMetadata = new List<ProjectMetadataDto> { new ProjectMetadataDto { Id = Guid.NewGuid(), Name = "Bridge", FolderId = folder.Id } } },
                new GetProjectFoldersResponse { ProjectFolders = new List<ProjectFolderDto> { root, folder } });
            // The detective fakes get no responses, so every call on them returns null.
            var provider = new ProjectsProvider(_broker, query, Service<IProjectDetectiveQueryService>(), Service<IProjectDetective>());
            // Catches the client message the provider is expected to publish once it has handled
            // the server message.
            var created = new Handler<ProjectCreatedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(created);

            Assert.Equal(new[] { "Roads" }, provider.GetFolders().Select(f => f.Name));
            var tunnel = new ProjectMetadataDto { Id = Guid.NewGuid(), Name = "Tunnel", FolderId = folder.Id };
            // The broker delivers the server message to the subscribed provider, which is expected
            // to add Tunnel and publish a ProjectCreatedClientMessage carrying its id.
            _broker.PublishServerMessage(new ProjectCreatedMessage(tunnel));

            // Waits up to 10 seconds for delivery.
            Assert.True(created.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(tunnel.Id, created.Message.NewProjectId);
            // The names are sorted so the assertion does not depend on the provider's order.
            Assert.Equal(new[] { "Bridge", "Tunnel" }, provider.GetProjects().Select(p => p.Name).OrderBy(n => n));
        }

        [Fact]
        public void ChangedColumnSetIsPublishedAsAddedRemovedAndUpdatedColumns()
        {
            // Local helper whose last argument is the name's first letter, for example Z for Zone.
            ProjectUserColumnDto Column(Guid id, string name) => new ProjectUserColumnDto(id, name, null, name.Substring(0, 1));
            Guid kept = Guid.NewGuid(), dropped = Guid.NewGuid();
            // Schedule columns Zone (kept) and Level (dropped), plus one resource column,
            // Supplier, that the schedule change leaves alone.
            var properties = new ProjectPropertiesDto
            {
                Schedules = new ProjectPropertiesSchedulesDto(new List<ProjectUserColumnDto> { Column(kept, "Zone"), Column(dropped, "Level") }),
                Resources = new ProjectPropertiesResourcesDto { ResourceUserColumns = { new ResourceUserColumnDto(Guid.NewGuid(), "Supplier", null, "S") } }
            };
            var query = Service<IProjectQueryService>(new GetProjectPropertiesResponse { ProjectProperties = properties });
            var provider = new UserColumnsProvider(_broker, query);
            var changed = new Handler<UserColumnsChangedClientMessage>();
            _broker.Subscribe(provider);
            _broker.Subscribe(changed);
            // The load fills the provider's schedule and resource columns from the faked project
            // properties.
            provider.Load(CancellationToken.None);

            var added = Column(Guid.NewGuid(), "Trade");
            // The new set keeps the id kept under the new name Area, omits dropped and adds Trade;
            // compared by id, this gives Trade as added, dropped as removed and Area as updated.
            _broker.PublishServerMessage(new ProjectUserColumnsChangedMessage { Columns = { Column(kept, "Area"), added } });

            Assert.True(changed.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { added.Id }, changed.Message.Added.Select(c => c.Id));
            Assert.Equal(new[] { dropped }, changed.Message.Removed.Select(c => c.Id));
            Assert.Equal(new[] { "Area" }, changed.Message.Updated.Select(c => c.Name));
            // The by-name lookup follows the rename: the upper-case key AREA maps to the kept id.
            Assert.Equal(kept, provider.ScheduleUserColumnIdsByName["AREA"]);

            // The user-column lookups and the reports ask the provider for the columns of one kind.
            var schedule = new GetUserDefinedColumnInformationClientRequest(UserColumnType.Schedule);
            var resource = new GetUserDefinedColumnInformationClientRequest(UserColumnType.Resource);
            // Answers are read right after publishing, so the subscribed provider must answer
            // within the publish call.
            _broker.PublishClientRequest(schedule);
            _broker.PublishClientRequest(resource);
            // Schedule columns are now Area and Trade, while the resource columns are still just
            // Supplier.
            Assert.Equal(new[] { "Area", "Trade" }, schedule.UserDefinedColumns.Select(c => c.Name));
            Assert.Equal(new[] { "Supplier" }, resource.UserDefinedColumns.Select(c => c.Name));
        }

        [Fact]
        public void MetricsRequestIsAnsweredWithTheLoadedMetrics()
        {
            // The fake answers the metrics query with the single metric Floor area.
            var provider = new MetricProvider(_broker, Service<IMetricQueryService>(new GetMetricsResponse { Metrics = new[] { new MetricDto(Guid.NewGuid(), "Floor area", null) } }));
            _broker.Subscribe(provider);
            provider.Load(CancellationToken.None);

            // Published after Load, so the request is answered with what Load cached.
            var request = new ClientInfrastructure.Events.Requests.Metrics.GetMetricsRequest();
            _broker.PublishClientRequest(request);

            Assert.Equal(new[] { "Floor area" }, request.Metrics.Select(m => m.Name));
        }

        [Fact]
        public void PastedResourcesCurrencyMissingFromTheProjectIsAddedThroughTheServer()
        {
            // Shared by all three fakes, so the paste request can be found among every argument
            // sent to them.
            var requests = new List<object>();
            // The server knows EUR, the project already has USD, and the project's base currency
            // is AUD.
            var query = Service<ICurrencyQueryService>(requests,
                new GetCurrenciesResponse { CurrencyInfo = { new CurrencyEntryDto { CurrencyCode = "EUR", CurrencyName = "Euro" } } },
                new GetProjectCurrenciesResponse { ProjectCurrency = { new ProjectCurrencyDto("USD", "US Dollar", 0.7m, 1.4m) } });
            var properties = Service<IProjectQueryService>(requests,
                new GetProjectPropertiesResponse { ProjectProperties = new ProjectPropertiesDto { Currency = new ProjectPropertiesCurrencyDto("AUD", new List<ProjectCurrencyDto>()) } });
            var provider = new CurrencyProvider(query, properties, Service<IProjectCurrencyCommandService>(requests, new PasteProjectCurrenciesResponse()));
            provider.Load(CancellationToken.None);
            // The clipboard resources differ only in currency code; each carries the rates 0.6 and
            // 1.6.
            ResourceClipboardModel Resource(string currency) => new ResourceClipboardModel { ResourceType = Calretec.ExpertEstimation.Enums.ResourceType.Material, ResourceCurrency = new ResourceCurrencyClipboardModel { CurrencyCode = currency, BaseCurrencyToCurrency = 0.6m, CurrencyToBaseCurrency = 1.6m } };

            // The base currency and a currency the project has are not pasted again.
            Assert.True(provider.UpdatePastedCurrencies(new List<ResourceClipboardModel> { Resource("AUD"), Resource("USD"), Resource("EUR") }));

            // Exactly one paste request must be sent, and it must hold only EUR, because AUD is
            // the base currency and USD already exists.
            var pasted = Assert.Single(requests.OfType<PasteProjectCurrenciesRequest>()).NewProjectCurrencies;
            Assert.Equal(new[] { "EUR" }, pasted.Select(c => c.PastedCurrencyCode));
            // After the paste, EUR is in the provider's list with the server's name Euro and the
            // pasted base-to-currency rate of 0.6.
            var euro = provider.GetProjectCurrencies().Single(c => c.CurrencyCode == "EUR");
            Assert.Equal(("Euro", 0.6m), (euro.CurrencyName, euro.BaseCurrencyToCurrency));
        }

        /// <summary>
        /// A service whose operations answer with the given response of their return type.
        /// </summary>
        private static T Service<T>(params object[] responses) where T : class => Service<T>(new List<object>(), responses);

        /// <summary>
        /// As above, collecting the requests sent.
        /// </summary>
        private static T Service<T>(List<object> requests, params object[] responses) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answer(requests, responses));

        /// <summary>
        /// Fakes any interface. Every argument of each call is appended to the shared list, and the
        /// call answers with the first response whose type fits the method's return type, or null
        /// when none fits, which includes void methods.
        /// </summary>
        private sealed class Answer : IInterceptor
        {
            private readonly List<object> _requests;
            private readonly object[] _responses;

            public Answer(List<object> requests, object[] responses)
            {
                _requests = requests;
                _responses = responses;
            }

            public void Intercept(IInvocation invocation)
            {
                // Arguments are recorded before an answer is chosen, so a request is logged even
                // when no response matches.
                _requests.AddRange(invocation.Arguments);
                // For example, a method returning GetProjectsResponse gets that response even if a
                // GetProjectFoldersResponse comes first in the list; with two responses of one
                // type, the first always wins.
                invocation.ReturnValue = _responses.FirstOrDefault(r => invocation.Method.ReturnType.IsInstanceOfType(r));
            }
        }

        /// <summary>
        /// Broker subscriber that keeps the last message of type T and sets Received, so a test can
        /// wait for delivery with a timeout; ResourceProviderTests also uses it.
        /// </summary>
        public sealed class Handler<T> : IHandle<T>
        {
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

            public T Message { get; private set; }

            public void Handle(T message)
            {
                // Message is assigned before Received is set, so a waiter that wakes up sees it.
                Message = message;
                Received.Set();
            }
        }
    }
}
