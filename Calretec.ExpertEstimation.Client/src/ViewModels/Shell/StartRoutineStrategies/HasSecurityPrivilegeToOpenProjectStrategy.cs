/*
 * Asks the security provider, in an async task, whether the user holds OpenProjectPrivilege on the
 * current project; on refusal it cancels the shared token, shows a warning message box and yields
 * Stop.Now().
 */
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: a user without the privilege to open the project is told so and the
    /// routine stops.
    /// </summary>
    public class HasSecurityPrivilegeToOpenProjectStrategy : IStartRoutineStrategy
    {
        private readonly ISecurityProvider _securityProvider;

        public HasSecurityPrivilegeToOpenProjectStrategy(ISecurityProvider securityProvider)
        {
            _securityProvider = securityProvider;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.HasSecurityPrivilegeToOpenProject;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // Starts true and is overwritten by the task; the check below reads it after the
            // yield, so it relies on the routine resuming only once that task has finished.
            var hasAccess = true;
            yield return AsyncTask.For(() => hasAccess = _securityProvider.HasAccessForCurrentProject<OpenProjectPrivilege>(), false);
            if (hasAccess)
            {
                yield break;
            }

            // Cancelling before the message box means the token-checking steps skip their work,
            // whatever the rest of the routine does.
            context.CancellationTokenSource.Cancel();
            yield return new ShowMessageBox("You do not have the privilege to open this project.", "Open Project",
                MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            yield return Stop.Now();
        }
    }
}
