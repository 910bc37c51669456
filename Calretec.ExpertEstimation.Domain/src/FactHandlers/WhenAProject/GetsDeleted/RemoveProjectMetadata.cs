using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    /// <summary>
    /// Represents the fact handler which removes the project metadata.
    /// </summary>
    public class RemoveProjectMetadata : EventHandlerBase,
        IHandle<ProjectDeleted>
    {
        #region Fields

        /// <summary>
        /// Represents the project schedule repository.
        /// </summary>
        private readonly IProjectScheduleRepository _projectScheduleRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of RemoveProjectMetadata with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="projectScheduleRepository">Represents the <see cref="IProjectScheduleRepository"/>to use when retrieving the
        /// project schedule.</param>
        public RemoveProjectMetadata(IUnitOfWork unitOfWork,
            IProjectScheduleRepository projectScheduleRepository)
            : base(unitOfWork)
        {
            // The repository is kept only to load the shared schedule for write in Handle.
            _projectScheduleRepository = projectScheduleRepository;
        }

        #endregion

        #region IHandle<ProjectDeleted> Members

        /// <summary>
        /// Handles the specified project deleted fact.
        /// </summary>
        /// <param name="fact">Represents the project deleted fact.</param>
        public void Handle(ProjectDeleted fact)
        {
            // The project schedule is one shared aggregate, not one per project, so it is fetched
            // for write with no project id.
            var projectSchedule = _projectScheduleRepository.GetForWrite(UnitOfWork);

            // Only this project's entry is removed; the metadata of every other project in the
            // schedule stays.
            projectSchedule.RemoveProjectMetadata(fact.ProjectId);
        }

        #endregion
    }
}
