/*
 * Deletes a project's resource schedule policy validation results on ProjectDeleted, passing
 * ProjectId and the base class's unit of work to the resource schedule policy validation results
 * repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheResourcePolicyValidationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        /// <summary>
        /// The class name leaves out "Schedule", but the repository it drives is the resource
        /// schedule policy validation results one.
        /// </summary>
        private readonly IResourceSchedulePolicyValidationResultsRepository _resourceSchedulePolicyValidationResultsRepository;

        public DeleteTheResourcePolicyValidationResults(IUnitOfWork unitOfWork, IResourceSchedulePolicyValidationResultsRepository resourceSchedulePolicyValidationResultsRepository)
            : base(unitOfWork)
        {
            _resourceSchedulePolicyValidationResultsRepository = resourceSchedulePolicyValidationResultsRepository;
        }

        public void Handle(ProjectDeleted fact) => _resourceSchedulePolicyValidationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
