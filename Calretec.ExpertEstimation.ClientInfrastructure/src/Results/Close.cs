/*
 * Closes a Caliburn.Micro screen as a coroutine step, passing an optional dialog result, and
 * reports the step cancelled when the screen did not actually close.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Screen = Caliburn.Micro.Screen;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class Close : ResultBase
    {
        private readonly Screen _screen;
        private readonly bool? _dialogResult;

        public Close(Screen screen, bool? dialogResult = null)
        {
            _screen = screen;
            _dialogResult = dialogResult;
        }

        public static Close Screen(Screen screen)
        {
            // A PopupViewModel passes its CompletedSuccessfully flag as the dialog result; any
            // other screen passes null.
            return new Close(screen, (screen as PopupViewModel)?.CompletedSuccessfully);
        }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            var wasCancelled = false;
            // Subscribed before TryClose so that a deactivation raised during that call records
            // whether the screen closed. If no deactivation is raised, the step is not cancelled.
            _screen.Deactivated += (sender, e) => { wasCancelled = !e.WasClosed; };
            _screen.TryClose(_dialogResult);

            return new ResultCompletionEventArgs {WasCancelled = wasCancelled};
        }
    }
}
