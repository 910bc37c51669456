/*
 * When a project is deleted, looks up its calculations by project id and deletes them through the
 * calculations repository if any were found.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheCalculations : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IProjectCalculationsRepository _calculationRepository;

        public DeleteTheCalculations(IUnitOfWork unitOfWork, IProjectCalculationsRepository calculationRepository) : base (unitOfWork)
        {
            _calculationRepository = calculationRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            var calculations = _calculationRepository.Get(fact.ProjectId);

            // A null from Get means nothing is deleted, so Delete never receives null and the
            // handler does nothing in that case.
            if (calculations != null)
                _calculationRepository.Delete(calculations);
        }
    }
}
