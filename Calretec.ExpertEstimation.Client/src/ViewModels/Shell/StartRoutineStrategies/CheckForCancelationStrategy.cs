using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project, last step: an opening that was cancelled on the way ends cancelled, so
    /// the project is not reported ready.
    /// </summary>
    public class CheckForCancelationStrategy : IStartRoutineStrategy
    {
        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.CheckForCancelation;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield return Stop.Now();
            }
        }
    }
}
