/*
 * State shared by start routine strategies: the Caliburn.Micro screen being started and a
 * cancellation token source.
 */
using System.Threading;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    public interface IStartRoutineStrategyContext
    {
        Screen Screen { get; }

        CancellationTokenSource CancellationTokenSource { get; }
    }
}
