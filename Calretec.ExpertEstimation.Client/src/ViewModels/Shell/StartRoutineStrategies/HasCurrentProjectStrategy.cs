/*
 * Ends the opening early when the current project has no id, marking the shared cancellation token
 * first.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: without a current project there is nothing to open, so the routine
    /// stops here.
    /// </summary>
    public class HasCurrentProjectStrategy : IStartRoutineStrategy
    {
        private readonly ICurrentProject _currentProject;

        public HasCurrentProjectStrategy(ICurrentProject currentProject)
        {
            _currentProject = currentProject;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.HasCurrentProject;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            if (!_currentProject.Id.HasValue)
            {
                // Cancelling before yielding Stop.Now() lets CheckForCancelationStrategy and the
                // steps that test IsCancellationRequested see the opening as cancelled; several of
                // those steps read Id.Value, which needs an id.
                context.CancellationTokenSource.Cancel();
                yield return Stop.Now();
            }
        }
    }
}
