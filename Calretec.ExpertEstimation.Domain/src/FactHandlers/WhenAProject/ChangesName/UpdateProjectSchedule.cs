/*
 * Keeps the project schedule in step with a project rename: on each ProjectNameChanged fact it
 * takes the schedule for writing through the current unit of work and sets the new name for that
 * project id.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesName
{
	public sealed class UpdateProjectSchedule : EventHandlerBase, IHandle<ProjectNameChanged>
	{
		private readonly IProjectScheduleRepository _projectScheduleRepository;
		public UpdateProjectSchedule(IUnitOfWork unitOfWork, IProjectScheduleRepository projectScheduleRepository) : base(unitOfWork)
		{
			_projectScheduleRepository = projectScheduleRepository;
		}

		public void Handle(ProjectNameChanged fact)
		{
			_projectScheduleRepository.GetForWrite(UnitOfWork).UpdateProjectName(fact.Id, fact.NewName);
		}
	}
}
