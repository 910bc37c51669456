/*
 * Creates a folder-level node security configuration when a project folder is created, then asks
 * the unit of work to publish privileges once it completes. Create is public and separate from
 * Handle, so a folder id alone is enough to build the configuration without a fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectFolder.GetsAdded
{
    [AggregateCreator(typeof(NodeSecurityConfiguration))]
    public class CreateTheSecurityConfiguration : EventHandlerBase, ICreateAnAggregate,
        IHandle<ProjectFolderCreated>
    {
        private readonly INodeSecurityConfigurationRepository _folderSecurityConfigurationRepository;

        public CreateTheSecurityConfiguration(IUnitOfWork unitOfWork,
            INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository) : base(unitOfWork)
        {
            _folderSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        }

        public void Create(Guid folderId)
        {
            // Gets the configuration collection for writing within this unit of work, then hands
            // the new folder configuration to AddOrUpdateConfiguration.
            var configurations = _folderSecurityConfigurationRepository.GetForWrite(UnitOfWork);

            var nodeSecurityConfiguration = NodeSecurityConfiguration.CreateForFolder(folderId);

            configurations.AddOrUpdateConfiguration(nodeSecurityConfiguration);
        }

        public void Handle(ProjectFolderCreated fact)
        {
            Create(fact.Folder.Id);

            // Publishing is requested only after the configuration has been added, and it happens
            // when the unit of work completes rather than at once.
            UnitOfWork.PublishPrivilegesOnCompletion();
        }
    }
}
