/*
 * Fetches the projects this one links to, counts those the user lacks OpenProjectPrivilege for,
 * and raises one warning alert with that count when it is above zero.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: when the user may not open some of the projects this one links to, the
    /// user is warned that their linked values can't be reached.
    /// </summary>
    public class ValidateLinkedProjectAccessStrategy : IStartRoutineStrategy
    {
        private readonly IProjectQueryService _projectQueryService;
        private readonly ISecurityProvider _securityProvider;
        private readonly IClientEventBroker _clientEventBroker;

        public ValidateLinkedProjectAccessStrategy(IProjectQueryService projectQueryService, ISecurityProvider securityProvider, IClientEventBroker clientEventBroker)
        {
            _projectQueryService = projectQueryService;
            _securityProvider = securityProvider;
            _clientEventBroker = clientEventBroker;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.ValidateLinkedProjectAccess;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // Once the opening is cancelled, the links are neither fetched nor checked.
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield break;
            }

            // Set inside the task and read after the yield, both by the test below and by the
            // alert's lambda, which captures the variable itself.
            var refused = 0;
            yield return AsyncTask.For(() =>
            {
                // A null at any step of the chain, from LinkedProjects down to Projects, leaves
                // linked null.
                var linked = _projectQueryService.GetLinkedProjects(new GetLinkedProjectsRequest()).LinkedProjects?.LinkedProjectInformation?.Projects;
                // Only the keys of Projects are checked, each as a node id; a null linked gives 0
                // through ??, so no alert is raised. Example: five linked projects, two of which
                // refuse access, give refused = 2 and the text "You do not have access to 2 of the
                // projects linked to this project."
                refused = linked?.Keys.Count(id => !_securityProvider.HasAccessAtNode<OpenProjectPrivilege>(id, false)) ?? 0;
            }, false);

            if (refused > 0)
            {
                yield return UIThread.Execute(() => _clientEventBroker.PublishClientMessage(new DisplayAlertClientMessage("Linked Projects",
                    $"You do not have access to {refused} of the projects linked to this project.", AlertSeverity.Warning)));
            }
        }
    }
}
