/*
 * Handles ProjectDeleted by deleting the global define list stored for the deleted project's id.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheGlobalDefines : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IGlobalDefineListRepository _globalDefineListRepository;

        public DeleteTheGlobalDefines(IUnitOfWork unitOfWork, IGlobalDefineListRepository globalDefineListRepository) : base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // The repository is given the project id and the handler's unit of work.
            _globalDefineListRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
