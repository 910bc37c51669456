using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: subscribes this client to the project's server messages and loads the
    /// project's information, locks and connected clients (ClientMessageSubscriptionManager). A
    /// client not yet registered with the server registers (connects) first.
    /// </summary>
    public class SubscribeToClientMessageSubscriptionManagerStrategy : IStartRoutineStrategy
    {
        private readonly IClientMessageSubscriptionManager _clientMessageSubscriptionManager;
        private readonly ICurrentProject _currentProject;

        public SubscribeToClientMessageSubscriptionManagerStrategy(IClientMessageSubscriptionManager clientMessageSubscriptionManager, ICurrentProject currentProject)
        {
            _clientMessageSubscriptionManager = clientMessageSubscriptionManager;
            _currentProject = currentProject;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.SubscribeToClientMessageSubcriptionManager;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            yield return AsyncTask.For(() =>
            {
                if (!_currentProject.ClientId.HasValue)
                {
                    _clientMessageSubscriptionManager.Connect();
                }

                _clientMessageSubscriptionManager.Subscribe();
            }, false).WithBusyMessage("Opening project. Please wait...");
        }
    }
}
