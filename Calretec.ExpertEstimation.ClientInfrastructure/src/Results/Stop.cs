/*
 * A coroutine step that completes at once as cancelled, ending the coroutine that yields it.
 */
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class Stop : ResultBase
    {
        public static Stop Now()
        {
            return new Stop();
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            return new ResultCompletionEventArgs {WasCancelled = true};
        }
    }
}
