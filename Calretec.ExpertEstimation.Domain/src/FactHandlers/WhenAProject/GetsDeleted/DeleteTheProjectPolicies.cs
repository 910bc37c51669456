/*
 * Removes a deleted project's policies, forwarding ProjectId from the ProjectDeleted fact and the
 * unit of work held by EventHandlerBase to the project policies repository's Delete.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectPolicies : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IProjectPoliciesRepository _projectPoliciesRepository;

        public DeleteTheProjectPolicies(IUnitOfWork unitOfWork, IProjectPoliciesRepository projectPoliciesRepository)
            : base(unitOfWork)
        {
            _projectPoliciesRepository = projectPoliciesRepository;
        }

        /// <summary>
        /// Deletes by project id alone, with no read of the existing policies first.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _projectPoliciesRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
