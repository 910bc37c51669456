/*
 * Handles ProjectModified by loading the project's result for write in the current unit of work
 * and stamping it with the current time as its last modified date.
 */
using System;
using Serilog;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsModified
{
    public class UpdateLastModifiedDate : EventHandlerBase, IHandle<ProjectModified>
    {
        private readonly IProjectResultRepository _projectResultRepository;

        public UpdateLastModifiedDate(IUnitOfWork unitOfWork, IProjectResultRepository projectResultRepository) : base(unitOfWork)
        {
            _projectResultRepository = projectResultRepository;
        }

        public void Handle(ProjectModified fact)
        {
            var projectResult = _projectResultRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            // If the project has no project result, the handler returns with no log entry and no
            // date change.
            if (projectResult == null) return;
            // Serilog fills the three named placeholders from the next three arguments in their
            // order.
            Log.Verbose("[DFH] [Id:{unitOfWorkId}, ParentId:{parentUnitOfWorkId}] - Setting Last Modified Date for Project {projectId}.", UnitOfWork, UnitOfWork.CorrelationId, fact.ProjectId);
            // DateTimeOffset.Now records local time together with the machine's offset from UTC.
            projectResult.SetLastModifiedDate(DateTimeOffset.Now);
        }
    }
}
