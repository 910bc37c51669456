/*
 * A ribbon and menu entry, sorted at 100 with key tip C, that closes the open project. Its
 * coroutine asks for confirmation, then opens an empty workspace and shows the file menu. It is
 * enabled only while the current project has an Id, and it raises CanExecuteChanged whenever a
 * project-change message arrives.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.InterApp.UsageReporting;
using System.Collections.Generic;
using System.Windows;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    public class CloseProjectCommand : BaseRibbonCommand, IHandle<CurrentProjectChangedClientMessage>
    {
        private readonly ICoroutineViewActivator _coroutineViewActivator;
        private readonly IWorkspaceActivator _workspaceActivator;
        private readonly ICurrentProject _currentProject;

        public CloseProjectCommand(ICoroutineViewActivator coroutineViewActivator, IWorkspaceActivator workspaceActivator,
            ICurrentProject currentProject,
            IUsageLog usageLog)
            : base(null, "Close Project", 100, "C", usageLog, true, "Close the currently-opened project.")
        {
            _coroutineViewActivator = coroutineViewActivator;
            _workspaceActivator = workspaceActivator;
            _currentProject = currentProject;
        }

        protected override IEnumerable<IResult> ExecuteCoroutine()
        {
            var closeResult = _coroutineViewActivator.MessageBox("Are you sure you want to close this project?", "Close Project", MessageBoxButton.YesNo);
            // The coroutine pauses here until the message box returns, so Result is read only
            // after the user answers.
            yield return closeResult;
            // Only an explicit No cancels; any other result goes on to close the project.
            if (closeResult.Result == MessageBoxResult.No)
                yield break;

            yield return _workspaceActivator.OpenEmptyWorkspace();
            yield return _coroutineViewActivator.ShowFileMenu();
        }

        public override bool CanExecute(object parameter)
        {
            // No project Id means there is nothing to close.
            return _currentProject.Id != null;
        }

        public void Handle(CurrentProjectChangedClientMessage clientMessage)
        {
            Log.Debug("CloseProjectCommand received CurrentProjectChangedMessage");
            RaiseCanExecuteChanged();
        }
    }
}
