using System;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Messages;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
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

    public class ServerMessageTranslationTests
    {
        [Fact]
        public void ServerCalculatedCostsAndMarginsReachTheClientViews()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var provider = new CurrentProjectInformationProvider(null, null, broker, null, null);
            var listener = new CalculatedTotalsListener();
            broker.Subscribe(provider);
            broker.Subscribe(listener);
            var estimatedCosts = new EstimatedCostsDto();

            broker.PublishServerMessage(new EstimatedCostsUpdatedMessage(Guid.NewGuid(), estimatedCosts));
            broker.PublishServerMessage(new ProjectMarginsUpdatedMessage(Guid.NewGuid(), 1250.5m));

            Assert.True(listener.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Same(estimatedCosts, listener.EstimatedCosts);
            Assert.Equal(1250.5m, listener.TotalMargin);
            GC.KeepAlive(provider);
            GC.KeepAlive(listener);
        }
    }
}
