using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: subscribes this client to the project's server messages and loads the
    /// project's information, locks and connected clients (ClientMessageSubscriptionManager). The
    /// client registered with the server (connected) when it started.
    /// </summary>
    public class SubscribeToClientMessageSubscriptionManagerStrategy : IStartRoutineStrategy
    {
        private readonly IClientMessageSubscriptionManager _clientMessageSubscriptionManager;

        public SubscribeToClientMessageSubscriptionManagerStrategy(IClientMessageSubscriptionManager clientMessageSubscriptionManager)
        {
            _clientMessageSubscriptionManager = clientMessageSubscriptionManager;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.SubscribeToClientMessageSubcriptionManager;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            yield return AsyncTask.For(() => _clientMessageSubscriptionManager.Subscribe(), false).WithBusyMessage("Opening project. Please wait...");
        }
    }
}
