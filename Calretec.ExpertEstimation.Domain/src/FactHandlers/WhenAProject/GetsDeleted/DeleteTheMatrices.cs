/*
 * Deletes the matrices stored for a project once that project is deleted, forwarding the ProjectId
 * of the ProjectDeleted fact and the inherited unit of work to the matrices repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheMatrices : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        /// <summary>
        /// Repository set once in the constructor and never replaced.
        /// </summary>
        private readonly IMatricesRepository _matricesRepository;

        public DeleteTheMatrices(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository)
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        public void Handle(ProjectDeleted fact) => _matricesRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
