/*
 * Handles ProjectDeleted by removing two kinds of escalation results for the deleted project: item
 * results and activity results. Each kind comes from its own repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheEscalationResults : EventHandlerBase, IHandle<ProjectDeleted>
    {
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly IEscalationActivityResultsRepository _escalationActivityResultsRepository;

        public DeleteTheEscalationResults(IUnitOfWork unitOfWork, IEscalationItemResultsRepository escalationItemResultsRepository, IEscalationActivityResultsRepository escalationActivityResultsRepository) : base(unitOfWork)
        {
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _escalationActivityResultsRepository = escalationActivityResultsRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // Item results are deleted before activity results. Both calls use the same project id
            // and unit of work.
            _escalationItemResultsRepository.Delete(fact.ProjectId, UnitOfWork);
            _escalationActivityResultsRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
