/*
 * A ribbon command that opens view model T as a tab through Caliburn's coroutine runner and
 * reports each execution to the usage log under the action "RibbonClicked". Its availability can
 * be tied to having a project open. CanExecute reads the current project's Id, and when a
 * project-change message arrives the command raises CanExecuteChanged so bound controls ask again.
 */
using Serilog;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.InterApp.UsageReporting;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    public class ActivateViewCommand<T> : UsageTrackingCommand, IHandle<CurrentProjectChangedClientMessage>, IActivateViewCommand
        where T : ViewModel
    {
        /// <summary>
        /// When true, the command is disabled while no project is open; when false, it is always
        /// enabled.
        /// </summary>
        public bool RequiresProject { get; set; }

        public ActivateViewCommand(
            ICurrentProject currentProjectProvider,
            ICoroutineViewActivator coroutineViewActivator,
            IUsageLog usageLog)
            : base(usageLog, "RibbonClicked")
        {
            CurrentProjectProvider = currentProjectProvider;
            CoroutineViewActivator = coroutineViewActivator;
        }

        protected ICoroutineViewActivator CoroutineViewActivator { get; private set; }

        protected ICurrentProject CurrentProjectProvider { get; private set; }

        public string ToolTip { get; set; }

        public override bool CanExecute(object parameter)
        {
            if (RequiresProject)
                return CurrentProjectProvider.Id != null;

            return true;
        }

        protected override void OnExecute(object parameter)
        {
            Coroutine.BeginExecute(ShowTab().GetEnumerator());
        }

        protected override string AppFunction
        {
            get
            {
                // Each T reports under its own function name, built from T's full type name, so
                // two commands for different view models are logged apart.
                return "Calretec.ExpertEstimation.Client.Infrastructure.Commands.ActivateViewCommand<{0}>.Execute".FormatWith(typeof(T).FullName);
            }
        }

        private IEnumerable<IResult> ShowTab()
        {
            yield return CoroutineViewActivator.ShowTab<T>();
        }

        /// <summary>
        /// This only re-queries availability; the message's contents are not read.
        /// </summary>
        public void Handle(CurrentProjectChangedClientMessage clientMessage)
        {
            Log.Debug("ActivateViewCommand<{0}> received CurrentProjectChangedMessage", typeof(T).Name);
            RaiseCanExecuteChanged();
        }
    }
}
