/*
 * A coroutine step that does nothing and completes at once without cancelling, so the coroutine
 * moves straight on.
 */
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class Continue : ResultBase
    {
        public static Continue Now()
        {
            return new Continue();
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            return new ResultCompletionEventArgs();
        }
    }
}
