/*
 * Removes a deleted project's node security settings: instead of a repository Delete, it loads the
 * security configuration for writing in the unit of work, removes the project's entry from it, and
 * then asks the unit of work to publish privileges on completion.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheSecurityConfiguration : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;

        public DeleteTheSecurityConfiguration(IUnitOfWork unitOfWork, INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository)
            : base(unitOfWork)
        {
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            var configuration = _nodeSecurityConfigurationRepository.GetForWrite(UnitOfWork);
            configuration.RemoveConfiguration(fact.ProjectId);
            // Requested after the removal, within the same unit of work that holds the written
            // configuration.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
