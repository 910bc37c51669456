/*
 * Runs an action through Caliburn.Micro's UI-thread dispatcher as a coroutine step that never
 * cancels.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class UIThread : ResultBase
    {
        private readonly Action _action;

        protected UIThread(Action action)
        {
            _action = action;
        }

        public static UIThread Execute(Action action)
        {
            return new UIThread(action);
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            // Fully qualified because the static Execute method of this class would otherwise hide
            // Caliburn.Micro's Execute class.
            Caliburn.Micro.Execute.OnUIThread(_action);
            return new ResultCompletionEventArgs();
        }
    }
}
