/*
 * Checks that notices published through ClientEventBroker.PublishServerMessage reach subscribed
 * handlers as client messages. Each test subscribes the providers under test and then a listener
 * that records what it receives and counts arrivals on a wait handle. It then publishes server
 * messages and blocks on that handle for up to ten seconds before checking the recorded values.
 * The listeners hold the state the tests read; in the template test the provider's own feature
 * usage totals are checked as well.
 */
using System;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Spread;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectMargins;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Castle.DynamicProxy;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
    /// <summary>
    /// Records the costs and the margin from their two client messages. The countdown starts at 2
    /// and each message signals once, so Wait succeeds only after both have arrived. A third signal
    /// would throw, because CountdownEvent cannot go below zero.
    /// </summary>
    public class CalculatedTotalsListener : IHandle<EstimatedCostsUpdatedClientMessage>, IHandle<ProjectMarginsUpdatedClientMessage>
    {
        public readonly CountdownEvent Received = new CountdownEvent(2);

        public EstimatedCostsDto EstimatedCosts { get; private set; }

        public decimal TotalMargin { get; private set; }

        public void Handle(EstimatedCostsUpdatedClientMessage message)
        {
            EstimatedCosts = message.EstimatedCosts;
            Received.Signal();
        }

        public void Handle(ProjectMarginsUpdatedClientMessage message)
        {
            TotalMargin = message.TotalMargin;
            Received.Signal();
        }
    }

    /// <summary>
    /// Counts the three client messages that the recalculation, risk and opportunity, and spread
    /// notices lead to; only the spread message carries a value the test checks.
    /// </summary>
    public class ProjectRefreshListener : IHandle<ProjectTotalUpdatedClientMessage>, IHandle<RiskAndOpportunitiesUpdatedClientMessage>, IHandle<SpreadChangedClientMessage>
    {
        public readonly CountdownEvent Received = new CountdownEvent(3);

        public bool HasSpreadBeenPerformed { get; private set; }

        public void Handle(ProjectTotalUpdatedClientMessage message) => Received.Signal();

        public void Handle(RiskAndOpportunitiesUpdatedClientMessage message) => Received.Signal();

        public void Handle(SpreadChangedClientMessage message)
        {
            HasSpreadBeenPerformed = message.HasSpreadBeenPerformed;
            Received.Signal();
        }
    }

    public class ServerMessageTranslationTests
    {
        [Fact]
        public void ServerCalculatedCostsAndMarginsReachTheClientViews()
        {
            // The broker is given no interceptors, so the test covers the provider's handling
            // alone.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            // Only the broker is passed in; the test relies on the cost and margin notices using
            // no other dependency of the provider.
            var provider = new CurrentProjectInformationProvider(null, null, broker, null, null);
            var listener = new CalculatedTotalsListener();
            // The provider is subscribed before anything is published, so it is in place for every
            // notice.
            broker.Subscribe(provider);
            broker.Subscribe(listener);
            var estimatedCosts = new EstimatedCostsDto();

            broker.PublishServerMessage(new EstimatedCostsUpdatedMessage(Guid.NewGuid(), estimatedCosts));
            broker.PublishServerMessage(new ProjectMarginsUpdatedMessage(Guid.NewGuid(), 1250.5m));

            // Delivery may finish on another thread, so the test waits on the countdown instead of
            // reading the properties straight after publishing. A false result means fewer than
            // two messages arrived within ten seconds.
            Assert.True(listener.Received.Wait(TimeSpan.FromSeconds(10)));
            // Assert.Same checks that the very instance published reaches the listener, not an
            // equal copy.
            Assert.Same(estimatedCosts, listener.EstimatedCosts);
            Assert.Equal(1250.5m, listener.TotalMargin);

            // Recalculation, risk and opportunity and spread notices reach the screens and reports
            // that refresh on them; a spread with no item results is still announced.
            var spreadResultsProvider = new SpreadResultsProvider(null, broker, null);
            var refreshListener = new ProjectRefreshListener();
            broker.Subscribe(spreadResultsProvider);
            broker.Subscribe(refreshListener);
            broker.PublishServerMessage(new ProjectRecalculatedMessage(Guid.NewGuid()));
            broker.PublishServerMessage(new RiskAndOpportunitiesUpdatedMessage(Guid.NewGuid()));
            // The flag published as true must come back unchanged through the client message to
            // HasSpreadBeenPerformed.
            broker.PublishServerMessage(new SpreadChangedMessage(Guid.NewGuid(), true) { Results = new SpreadingResultsDto() });

            Assert.True(refreshListener.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(refreshListener.HasSpreadBeenPerformed);
            // KeepAlive keeps each subscribed object reachable up to this point, so none can be
            // collected before its messages arrive, whatever kind of reference the broker holds.
            GC.KeepAlive(provider);
            GC.KeepAlive(listener);
            GC.KeepAlive(spreadResultsProvider);
            GC.KeepAlive(refreshListener);
        }

        /// <summary>
        /// Answers every call on a proxied interface with the default of its return type: 0 for an
        /// int, false for a bool, and null for a string, any other reference type or void.
        /// </summary>
        private sealed class Defaults : IInterceptor
        {
            public void Intercept(IInvocation invocation) =>
                invocation.ReturnValue = invocation.Method.ReturnType.IsValueType && invocation.Method.ReturnType != typeof(void)
                    ? Activator.CreateInstance(invocation.Method.ReturnType) : null;
        }

        /// <summary>
        /// Records the usage flag and sets a one-shot event; a single message is enough here, so no
        /// countdown is needed.
        /// </summary>
        private sealed class TemplatesUsageListener : IHandle<Events.Messages.Resources.ResourcesUseTemplatesClientMessage>
        {
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

            public bool AreUsed { get; private set; }

            public void Handle(Events.Messages.Resources.ResourcesUseTemplatesClientMessage message)
            {
                AreUsed = message.AreUsed;
                Received.Set();
            }
        }

        [Fact]
        public void ServerTemplatesUsageNoticeReachesTheResourceExplorer()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var generator = new ProxyGenerator();
            // Target-less Castle proxies answer each call through Defaults, so the provider gets
            // three working dependencies that return zeros, false and nulls; the last dependency
            // stays null.
            var provider = new CurrentProjectInformationProvider(generator.CreateInterfaceProxyWithoutTarget<IProductEditionProvider>(new Defaults()),
                generator.CreateInterfaceProxyWithoutTarget<ICurrentProject>(new Defaults()), broker,
                generator.CreateInterfaceProxyWithoutTarget<WebServices.Contracts.IProjectSavePointsQueryService>(new Defaults()), null);
            // Loading project information first gives the provider a FeatureUsageTotals object for
            // the notice to update; the final assert reads that object.
            provider.LoadProjectInformation(new ProjectInformationDto { FeatureUsageTotals = new FeatureUsageTotalsDto() });
            var listener = new TemplatesUsageListener();
            broker.Subscribe(provider);
            broker.Subscribe(listener);

            broker.PublishServerMessage(new ResourceTemplatesUsageMessage(Guid.NewGuid(), true));

            Assert.True(listener.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(listener.AreUsed);
            // The provider's own totals change too, not only the message the listener sees.
            Assert.True(provider.FeatureUsageTotals.HasResourceCalculationTemplatesUsed);
            GC.KeepAlive(provider);
        }
    }
}
