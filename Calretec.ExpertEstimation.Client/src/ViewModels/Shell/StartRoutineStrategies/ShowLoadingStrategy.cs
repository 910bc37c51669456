using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Loading;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: the loading screen shows each data area's progress while the providers
    /// load; it closes itself when the project is ready.
    /// </summary>
    public class ShowLoadingStrategy : IStartRoutineStrategy
    {
        private readonly IClientEventBroker _clientEventBroker;

        public ShowLoadingStrategy(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.ShowLoading;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            yield return UIThread.Execute(() => _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(LoadingViewModel)), false));
        }
    }
}
