/*
 * Contract for one step of the shell start routine, which names its step and yields Caliburn.Micro
 * results to run against a shared context.
 */
using System.Collections.Generic;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    public interface IStartRoutineStrategy
    {
        StartRoutineStrategyStep Step { get; }

        IEnumerable<IResult> Execute(IStartRoutineStrategyContext context);
    }
}
