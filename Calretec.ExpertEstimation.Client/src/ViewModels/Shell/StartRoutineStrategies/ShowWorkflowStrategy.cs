/*
 * Asks the workspace, through UIThread.Execute, to show the direct cost schedule screen by
 * publishing a ViewClientRequest.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: the estimating work starts on the direct cost schedule, the main
    /// estimating screen (brought forward when it is open).
    /// </summary>
    public class ShowWorkflowStrategy : IStartRoutineStrategy
    {
        private readonly IClientEventBroker _clientEventBroker;

        public ShowWorkflowStrategy(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.ShowWorkflow;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // A cancelled opening leaves the workspace as it is, and no screen is requested.
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield break;
            }

            // With UtiliseExistingView set and no activation context, WorkspaceViewModel's handler
            // activates the first open DirectCostScheduleViewModel tab and sends no
            // InitializeWithClientMessage; it creates a new tab only when none is open.
            yield return UIThread.Execute(() => _clientEventBroker.PublishClientRequest(
                new ViewClientRequest(typeof(DirectCostScheduleViewModel)) { UtiliseExistingView = true }, false));
        }
    }
}
