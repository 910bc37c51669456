/*
 * Runs a DirectCostScheduleProvider against a real ClientEventBroker and services built as Castle
 * proxies, then checks what the provider builds from a load and how it follows server messages.
 * The query proxy answers by method name: it returns a schedule whose items arrive out of order,
 * and a results aggregate with a total for one item. The resource proxy answers false to every
 * call and the command proxy answers null. A Screen subscribed to the same broker records the
 * client messages the provider publishes, and the test polls those records because the broker
 * delivers them on worker threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ItemNotes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary.SpecificMargin;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The direct cost schedule provider as the client's screens use it: loaded from the schedule
    /// query service when a project opens, then kept current by the server's messages that the
    /// client's event broker delivers.
    /// </summary>
    public class CostScheduleProviderTests
    {
        /// <summary>
        /// One static generator is shared so that Castle can reuse the proxy types it builds for
        /// later Answering calls.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        [Fact]
        public void Loads_the_schedule_with_its_results_and_follows_the_server_messages()
        {
            var projectId = Guid.NewGuid();
            // These three items form a chain in which each is the parent of the next. Guid.Empty
            // marks the top level, which the provider places at depth 0.
            var parent = Item(1, Guid.Empty);
            var child = Item(2, parent.Id);
            var grandchild = Item(3, child.Id);
            // The items are handed over as grandchild, parent, child, so the line-number order
            // asserted below must come from the provider. Only the child gets a result, worth 150.
            // Every other query method answers null.
            var query = Answering<IDirectCostScheduleQueryService>(name =>
                name == nameof(IDirectCostScheduleQueryService.GetDirectCostSchedule)
                    ? new GetDirectCostScheduleResponse { DirectCostScheduleAggregate = new DirectCostScheduleAggregateDto { Items = { grandchild, parent, child } } }
                    : name == nameof(IDirectCostScheduleQueryService.GetDirectCostScheduleResults)
                        ? new GetDirectCostScheduleResultsResponse { DirectCostScheduleResultsAggregate = new DirectCostScheduleResultsAggregateDto { ResultsById = { [child.Id] = Result(child.Id, 150m) } } }
                        : (object)null);
            // The empty array means the broker runs with no message interceptors.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            // The screen subscribes before Load, so it can hear the Loaded status that the load
            // announces.
            var screen = new Screen();
            broker.Subscribe(screen);
            // The factory turns each item dto into the data model that the provider stores.
            var provider = new DirectCostScheduleProvider(broker, Answering<IResourceProvider>(_ => false), query,
                Answering<IDirectCostScheduleCommandService>(_ => null), dto => new DirectCostScheduleItemDataModel(dto));
            // The provider must be subscribed to receive the server messages published further
            // down.
            broker.Subscribe(provider);

            provider.Load(CancellationToken.None);
            // This reference is kept so the test can later prove that updates change this same
            // instance rather than replacing it.
            var childModel = provider.GetModelForId(child.Id);

            Assert.True(provider.IsLoaded);
            // The broker hands client messages to their handlers on worker threads.
            Assert.True(SpinWait.SpinUntil(() => screen.Statuses.Contains(ProviderLoadedStatus.Loaded), 5000));
            Assert.Equal(new[] { parent.Id, child.Id, grandchild.Id }, provider.Items.Select(i => i.Id));
            // The depths follow the parent chain: parent 0, child 1 and grandchild 2. That makes
            // the maximum depth 2.
            Assert.Equal(new[] { 0, 1, 2 }, provider.Items.Select(i => i.AncestryDepth));
            Assert.Equal(2, provider.MaximumAncestryDepth);
            // The child counts as a parent only because the grandchild points to it.
            Assert.True(provider.ItemsById[child.Id].IsParent);
            Assert.Equal(150m, provider.GetModelForId(child.Id).EstimatedTotal);

            // The server removes the last line, then inserts a line at the top and sends the items
            // it renumbered; the calculation results follow.
            broker.PublishServerMessage(new DirectCostScheduleItemsRemovedMessage(projectId, new[] { grandchild.Id }));
            var inserted = Item(1, Guid.Empty);
            broker.PublishServerMessage(new DirectCostScheduleItemsInsertedMessage(projectId, new[] { inserted }));
            parent.LineNumber = 2;
            child.LineNumber = 3;
            broker.PublishServerMessage(new DirectCostScheduleItemsUpdatedMessage(projectId, new[] { parent, child }));
            // Only the parent gets a new result, so the child should keep the 150 from the load.
            broker.PublishServerMessage(new DirectCostScheduleResultsCalculatedMessage(projectId, new[] { Result(parent.Id, 200m) }));

            // Waiting on the screen's records makes sure the remove and insert messages have been
            // handled before the provider's state is read.
            Assert.True(SpinWait.SpinUntil(() => screen.RemovedIds.Contains(grandchild.Id) && screen.InsertedIds.Contains(inserted.Id), 5000));
            // Sorting by the new numbers gives inserted (1), parent (2), child (3).
            Assert.Equal(new[] { inserted.Id, parent.Id, child.Id }, provider.Items.Select(i => i.Id));
            // With the grandchild gone, the deepest item left is the child at depth 1.
            Assert.Equal(1, provider.MaximumAncestryDepth);
            // The child lost its only child, so it is no longer a parent.
            Assert.False(provider.ItemsById[child.Id].IsParent);
            Assert.Same(childModel, provider.ItemsById[child.Id]);
            Assert.Equal(3, childModel.LineNumber);
            Assert.Equal(150m, childModel.EstimatedTotal);
            Assert.Equal(200m, provider.ItemsById[parent.Id].EstimatedTotal);
            // A removed id is gone from the provider, so the lookup finds nothing.
            Assert.Null(provider.GetModelForId(grandchild.Id));

            // New totals, weightings and note links are announced to the screens that show them.
            var note = Guid.NewGuid();
            broker.PublishServerMessage(new DirectCostScheduleItemItemWeightingsChangedMessage(projectId) { ItemWeightingsByItemId = { [child.Id] = CostScheduleItemWeighting.EnteredPercentage } });
            broker.PublishServerMessage(new DirectCostScheduleItemNotesLinkedMessage(projectId, new Dictionary<Guid, CostScheduleItemNoteDto> { [child.Id] = new CostScheduleItemNoteDto { Notes = new List<Guid> { note } } }));
            // EstimatedTotalUpdated can also be set by the earlier results message. All three
            // flags are awaited together before the model is checked.
            Assert.True(SpinWait.SpinUntil(() => screen.EstimatedTotalUpdated && screen.WeightingsUpdated && screen.NoteLinkIds.Contains(child.Id), 5000));
            Assert.Equal(CostScheduleItemWeighting.EnteredPercentage, childModel.ItemWeighting);
        }

        /// <summary>
        /// ParentId and EffectiveParentId are given the same value, so each test item sits under
        /// its declared parent.
        /// </summary>
        private static DirectCostScheduleItemEntityDto Item(int lineNumber, Guid parentId)
        {
            return new DirectCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = lineNumber, ParentId = parentId, EffectiveParentId = parentId };
        }

        private static DirectCostScheduleItemResultDto Result(Guid itemId, decimal estimatedTotal)
        {
            return new DirectCostScheduleItemResultDto { Id = itemId, EstimatedTotal = estimatedTotal };
        }

        /// <summary>
        /// The proxy has no target, so every call on T is routed to Answer. The call's result
        /// depends only on the method name and ignores the arguments.
        /// </summary>
        private static T Answering<T>(Func<string, object> answer) where T : class
        {
            return Generator.CreateInterfaceProxyWithoutTarget<T>(new Answer(answer));
        }

        private sealed class Answer : IInterceptor
        {
            private readonly Func<string, object> _answer;

            public Answer(Func<string, object> answer) => _answer = answer;

            /// <summary>
            /// Whatever object the function returns becomes the result of the intercepted call.
            /// </summary>
            public void Intercept(IInvocation invocation) => invocation.ReturnValue = _answer(invocation.Method.Name);
        }

        /// <summary>
        /// What a schedule screen hears from the provider.
        /// </summary>
        private sealed class Screen :
            IHandle<DirectCostScheduleProviderLoadingStatusChangedClientMessage>,
            IHandle<DirectCostScheduleItemRowsRemovedClientMessage>,
            IHandle<DirectCostScheduleItemRowsInsertedClientMessage>,
            IHandle<EstimatedTotalUpdatedClientMessage>,
            IHandle<CostScheduleItemWeightingsUpdatedClientMessage>,
            IHandle<ItemNoteLinksChangedClientMessage>
        {
            /// <summary>
            /// These are concurrent queues because handlers fill them on broker worker threads
            /// while the test thread reads them.
            /// </summary>
            public ConcurrentQueue<ProviderLoadedStatus> Statuses { get; } = new ConcurrentQueue<ProviderLoadedStatus>();
            public ConcurrentQueue<Guid> RemovedIds { get; } = new ConcurrentQueue<Guid>();
            public ConcurrentQueue<Guid> InsertedIds { get; } = new ConcurrentQueue<Guid>();

            public void Handle(DirectCostScheduleProviderLoadingStatusChangedClientMessage message) => Statuses.Enqueue(message.Status);
            /// <summary>
            /// The ids are copied into a list first so that each one can be enqueued with ForEach.
            /// </summary>
            public void Handle(DirectCostScheduleItemRowsRemovedClientMessage message) => message.Ids.ToList().ForEach(RemovedIds.Enqueue);
            public void Handle(DirectCostScheduleItemRowsInsertedClientMessage message) => message.ItemIds.ForEach(InsertedIds.Enqueue);
            /// <summary>
            /// These flags only ever go from false to true, so they report that a message arrived
            /// at least once, not how many arrived.
            /// </summary>
            public bool EstimatedTotalUpdated { get; private set; }
            public bool WeightingsUpdated { get; private set; }
            public ConcurrentQueue<Guid> NoteLinkIds { get; } = new ConcurrentQueue<Guid>();

            public void Handle(EstimatedTotalUpdatedClientMessage message) => EstimatedTotalUpdated = true;
            public void Handle(CostScheduleItemWeightingsUpdatedClientMessage message) => WeightingsUpdated = true;
            /// <summary>
            /// The screen records which item ids had their note links change, which lets the test
            /// wait for the child's id.
            /// </summary>
            public void Handle(ItemNoteLinksChangedClientMessage message) => message.ItemIdsUpdated.ToList().ForEach(NoteLinkIds.Enqueue);
        }
    }
}
