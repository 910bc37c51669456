/*
 * Builds a read-only snapshot of a project's workflow state for the client. GetWorkflowInfo takes
 * the project id from the request context and loads the project, its results, its direct and
 * overhead cost schedules and its resource schedule through five injected repositories, all keyed
 * by that one id. It reduces the schedules to yes/no flags and copies them, with a few project
 * fields and the project total, into a WorkflowInfoDto wrapped in the response. All loading
 * happens inside one timed logging scope, and nothing is written back.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

using Serilog;
using Serilog.Events;

namespace Calretec.ExpertEstimation.Domain.Services
{
    /// <summary>
    /// Provides the means to provide workflow-related information back to the client.
    /// </summary>
    public class ProjectWorkflowDomainService : DomainService, IProjectWorkflowDomainService
    {
        /// <summary>
        /// The constructor sets these repositories once. GetWorkflowInfo only reads through them.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectResultRepository _projectResultRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        //--------------------------------------------------------------------------------------------

        public ProjectWorkflowDomainService(IProjectRepository projectRepository, IProjectResultRepository projectResultRepository, IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository, IResourceScheduleRepository resourceScheduleRepository)
        {
            _projectRepository = projectRepository;
            _projectResultRepository = projectResultRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        //--------------------------------------------------------------------------------------------

        public GetWorkflowInfoResponse GetWorkflowInfo(RequestBase<GetWorkflowInfoRequest> request)
        {
            // Every repository read below uses this one project id, so all the data comes from the
            // same project.
            var dummy = request.CurrentContext.ProjectId;

            // The timed operation logs its start and completion at Debug level. It logs a Warning
            // if the block takes longer than one second. Completion is logged when the using block
            // disposes it, which includes the return path.
            using (Log.Logger.BeginTimedOperation(
                "Getting Workflow Information",
                null,
                LogEventLevel.Debug,
                TimeSpan.FromSeconds(1),
                LogEventLevel.Warning,
                "[PWFDS] Beginning operation {TimedOperationId}: {TimedOperationDescription}",
                "[PWFDS] Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms)",
                "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)"))
            {
                // Name, client, description, status and creation date for the DTO come from this
                // project.
                Project project = _projectRepository.GetForRead(dummy, false);
                // Only ProjectTotal is taken from the results.
                ProjectResult projectResult = _projectResultRepository.GetForRead(dummy, false);

                // Get the direct cost schedule items.
                DirectCostSchedule directCostSchedule = _directCostScheduleRepository.GetForRead(dummy, false);
                // True as soon as the schedule holds any item, whatever its state.
                var hasDirectCostScheduleItems = directCostSchedule.ItemsById.Any();

                // An item counts as unfinished only if it has a quantity, has no provisional sum
                // and is in the Unfinished state. For example, an Unfinished item with quantity 5
                // and a provisional sum of 100 is not counted.
                var hasUnfinishedDirectCosts = directCostSchedule.ItemsById.Values.Any(i =>
                    i.Quantity.HasValue &&
                    !i.ProvisionalSum.HasValue &&
                    i.ItemState == Enums.CostScheduleItemState.Unfinished);

                // Get the overhead cost schedule items.
                OverheadCostSchedule overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(dummy, false);
                // Unlike the direct cost check, the provisional sum is not considered here. Any
                // Unfinished overhead item that has a quantity sets the flag.
                var hasUnfinishedOverheadCosts = overheadCostSchedule.ItemsById.Values.Any(i =>
                    i.Quantity.HasValue &&
                    i.ItemState == Enums.CostScheduleItemState.Unfinished);

                // Get the resources.
                ResourceSchedule resources = _resourceScheduleRepository.GetForRead(dummy, false);
                // The resource schedule works out this flag itself rather than the flag being
                // derived from its items here.
                var hasUnfinishedGroupResources = resources.DoesProjectHaveAnyUnfinishedResources();

                // The DTO carries only copied scalars and the flags computed above. No entity is
                // exposed to the client.
                var workflowInfoDto = new WorkflowInfoDto
                {
                    Name = project.Name,
                    Client = project.Client,
                    Description = project.Description,
                    ProjectStatus = project.ProjectStatus,
                    Created = project.Created,
                    HasDirectCostScheduleItems = hasDirectCostScheduleItems,
                    HasUnfinishedDirectItems = hasUnfinishedDirectCosts,
                    HasUnfinishedOverheadItems = hasUnfinishedOverheadCosts,
                    HasUnfinishedGroupResources = hasUnfinishedGroupResources,
                    ProjectTotal = projectResult.ProjectTotal
                };

                // Returning inside the using block still disposes the timed operation, so the
                // elapsed time covers everything above.
                return new GetWorkflowInfoResponse
                {
                    WorkflowInfo = workflowInfoDto
                };
            }
        }
    }
}
