/*
 * Checks on the server whether the current project's resources have been calculated and, if not,
 * sends a calculate command, all inside one async task shown with a busy message.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: a project whose results were never calculated (e.g. one imported with
    /// its calculation suppressed) is calculated now, so its rates and totals appear.
    /// </summary>
    public class LoadCalculationStatusStrategy : IStartRoutineStrategy
    {
        private readonly IProjectQueryService _projectQueryService;
        private readonly IProjectCommandService _projectCommandService;
        private readonly ICurrentProject _currentProject;

        public LoadCalculationStatusStrategy(IProjectQueryService projectQueryService, IProjectCommandService projectCommandService, ICurrentProject currentProject)
        {
            _projectQueryService = projectQueryService;
            _projectCommandService = projectCommandService;
            _currentProject = currentProject;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.LoadCalculationStatus;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // Skips the step once the opening is cancelled; when HasCurrentProjectStrategy finds
            // no id it cancels, so this check also guards Id.Value below.
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield break;
            }

            yield return AsyncTask.For(() =>
            {
                // The id is read once and used for both the query and the command, so both address
                // the same project.
                var projectId = _currentProject.Id.Value;
                var status = _projectQueryService.HaveProjectResourcesBeenCalculated(new HaveProjectResourcesBeenCalculatedRequest { ProjectIdToScan = projectId }).Result;
                // Anything but an explicit true recalculates: a null status, a null flag or false
                // all lead to CalculateProject, and only ResourcesCalculated == true skips it.
                if (status?.ResourcesCalculated != true)
                {
                    _projectCommandService.CalculateProject(new CalculateProjectRequest { ProjectId = projectId });
                }
            }, false).WithBusyMessage("Calculating project. Please wait...");
        }
    }
}
