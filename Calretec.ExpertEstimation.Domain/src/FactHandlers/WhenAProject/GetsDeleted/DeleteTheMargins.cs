/*
 * Clears a deleted project's margin settings: the handler receives ProjectDeleted and hands its
 * ProjectId to the margin settings repository's Delete together with the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheMargins : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IMarginSettingsRepository _settingsRepository;

        public DeleteTheMargins(IUnitOfWork unitOfWork, IMarginSettingsRepository settingsRepository)
            : base(unitOfWork)
        {
            _settingsRepository = settingsRepository;
        }

        /// <summary>
        /// UnitOfWork is the instance given to the base constructor, so the delete runs against the
        /// unit of work injected at construction.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _settingsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
