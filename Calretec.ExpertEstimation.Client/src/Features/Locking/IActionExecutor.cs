/*
 * Run reports a bool. The generic form refers to itself: WithAction returns TExecutor, so calls
 * such as x.WithAction(a).WithAction(b).Run() can be chained.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.Locking
{
    public interface IActionExecutor
    {
        bool Run();
    }

    public interface IActionExecutor<out TExecutor> : IActionExecutor where TExecutor : IActionExecutor<TExecutor>
    {
        TExecutor WithAction(Action action);
    }
}
