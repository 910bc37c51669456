/*
 * Checks that two screens turn broker messages about user column changes, and the edition in use,
 * into messages for their views. Each message carries the screen's LockScope as its ScopeId.
 * Handlers from ProvidersTests capture what is published, and the test waits on them for up to 10
 * seconds. Array identity is checked with Assert.Same, so a screen must pass the array it received
 * rather than a copy. The Defaults interceptor gives proxied providers non-null empty arrays and
 * zero values.
 */
using System;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.FeatureToggling;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Screen command messages raised by the screens whose event they report.
    /// </summary>
    public class ScreenCommandMessagesTests
    {
        /// <summary>
        /// The longest time a test waits for each expected message.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private sealed class Defaults : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                var type = invocation.Method.ReturnType;
                // Array types get a new empty array of their element type, for example a
                // zero-length Guid[]. Other value types get their zero value, and void and
                // reference types get null.
                invocation.ReturnValue = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                    : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }

        /// <summary>
        /// Each call makes a new generator; every member of the proxy answers as Defaults decides.
        /// </summary>
        private static T Proxy<T>() where T : class => new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new Defaults());

        [Fact]
        public void OverheadScheduleScreenHandsItsViewTheUserColumnChangesAndTheResourceTypeValueColumnsOfTheEdition()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var screen = new OverheadCostScheduleViewModel(broker, null, null);
            var refresh = new ProvidersTests.Handler<RefreshVisibleUserColumnsClientMessage>();
            var columns = new ProvidersTests.Handler<OverheadResouceTypeValueColumnsVisibilityUpdatedClientMessage>();
            broker.Subscribe(screen);
            broker.Subscribe(refresh);
            broker.Subscribe(columns);
            // A one-element array of nulls; only its identity matters.
            var added = new UserColumnModel[1];

            broker.PublishClientMessage(new UserColumnsChangedClientMessage(added, null, null));
            // Handle is called directly, not through the broker, so the edition update reaches the
            // screen synchronously.
            screen.Handle(new UsabilityUpdatedClientMessage(new FeatureUsageTotalsDto(), Editions.Directory, false));

            Assert.True(refresh.Received.Wait(Wait));
            // The refresh message must be scoped to this screen's LockScope.
            Assert.Equal(screen.LockScope, refresh.Message.ScopeId);
            Assert.Same(added, refresh.Message.Added);
            // Resource type values come with the Studio edition: below it the columns are out of the chooser.
            Assert.True(columns.Received.Wait(Wait));
            Assert.Equal(screen.LockScope, columns.Message.ScopeId);
            Assert.False(columns.Message.IsColumnInColumnChooser);
            // Reset makes the next wait see only the message for the Studio edition, not the one
            // already received.
            columns.Received.Reset();
            // At Studio the resource type value columns should be back in the chooser.
            screen.Handle(new UsabilityUpdatedClientMessage(new FeatureUsageTotalsDto(), Editions.Studio, false));
            Assert.True(columns.Received.Wait(Wait));
            Assert.True(columns.Message.IsColumnInColumnChooser);
            GC.KeepAlive(screen);
        }

        [Fact]
        public void ResourceExplorerHandsItsViewTheResourceUserColumnChanges()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var screen = new ResourceExplorerViewModel(broker, null, Proxy<IResourceProvider>());
            var refresh = new ProvidersTests.Handler<RefreshVisibleResourceUserColumnsClientMessage>();
            broker.Subscribe(screen);
            broker.Subscribe(refresh);
            var removed = new UserColumnModel[1];

            // The removed array is passed in second position and must come back as the refresh
            // message's Removed.
            broker.PublishClientMessage(new ResourceUserColumnsChangedClientMessage(null, removed, null));

            Assert.True(refresh.Received.Wait(Wait));
            Assert.Equal(screen.LockScope, refresh.Message.ScopeId);
            Assert.Same(removed, refresh.Message.Removed);
            GC.KeepAlive(screen);
        }
    }
}
