/*
 * Mirrors a project's new folder into the project schedule: for each ProjectUseOfFolderChanged
 * fact it takes the schedule for writing through the current unit of work and updates that
 * project's folder id, read from the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.FolderAssignmentChange
{
	public sealed class UpdateProjectSchedule : EventHandlerBase, IHandle<ProjectUseOfFolderChanged>
	{
		private readonly IProjectScheduleRepository _projectScheduleRepository;
		public UpdateProjectSchedule(IUnitOfWork unitOfWork, IProjectScheduleRepository projectScheduleRepository) : base(unitOfWork)
		{
			_projectScheduleRepository = projectScheduleRepository;
		}

		public void Handle(ProjectUseOfFolderChanged fact)
		{
			_projectScheduleRepository.GetForWrite(UnitOfWork).UpdateProjectFolder(fact.Project.Id, fact.Project.FolderId);
		}
	}
}
