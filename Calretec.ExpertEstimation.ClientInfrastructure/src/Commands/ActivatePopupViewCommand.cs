/*
 * Opens view model T as a modal popup instead of a tab. Everything else comes unchanged from
 * ActivateViewCommand: the RequiresProject check in CanExecute, the response to project-change
 * messages, and the usage name built from T.
 */
using Serilog;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.InterApp.UsageReporting;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    public class ActivatePopupViewCommand<T> : ActivateViewCommand<T>
        where T : PopupViewModel
    {
        public ActivatePopupViewCommand(
            ICurrentProject currentProjectProvider,
            ICoroutineViewActivator coroutineViewActivator,
            IUsageLog usageLog)
            : base(currentProjectProvider, coroutineViewActivator, usageLog)
        {
        }

        protected override void OnExecute(object parameter)
        {
            Coroutine.BeginExecute(ShowTab().GetEnumerator());
        }

        private IEnumerable<IResult> ShowTab()
        {
            // Wrapping the single ShowModal result in an iterator lets Caliburn's coroutine runner
            // execute it.
            yield return CoroutineViewActivator.ShowModal<T>();
        }
    }
}
