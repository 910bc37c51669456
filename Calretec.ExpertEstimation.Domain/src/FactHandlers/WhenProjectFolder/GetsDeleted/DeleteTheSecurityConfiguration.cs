/*
 * Removes the node security configuration of every folder listed in a folder-deletion fact. It
 * then asks for privileges to be published when the unit of work completes.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectFolder.GetsDeleted
{
    public class DeleteTheSecurityConfiguration : EventHandlerBase, IHandle<ProjectFolderDeleted>
    {
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;

        public DeleteTheSecurityConfiguration(IUnitOfWork unitOfWork,
            INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository) : base(unitOfWork)
        {
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        }

        public void Handle(ProjectFolderDeleted fact)
        {
            // Loads the writable configuration collection once per fact, then removes each deleted
            // folder's id from it.
            var configurations = _nodeSecurityConfigurationRepository.GetForWrite(UnitOfWork);

            foreach (var folder in fact.FoldersDeleted)
            {
                configurations.RemoveConfiguration(folder.Id);

                // The publish request is made inside the loop, once per deleted folder. An empty
                // FoldersDeleted list removes nothing and requests no publish.
                UnitOfWork.PublishPrivilegesOnCompletion();
            }
        }
    }
}
