/*
 * Removes node security configurations whose project or project folder no longer exists. It reads
 * every project ID and the folder map, then loads the configuration aggregate for writing under
 * the injected unit of work. Container nodes are checked against folder IDs, and all other nodes
 * against project IDs. Removals are made on the loaded aggregate; no commit is made in this class.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public class CleanupUnrelatedNodeSecurity : ICleanupUnrelatedNodeSecurity
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        /// <summary>
        /// Container configurations with this ID are always kept, even though the ID is never
        /// looked up in the folder map.
        /// </summary>
        private readonly Guid _rootFolderId = Guid.Empty;

        public CleanupUnrelatedNodeSecurity(IUnitOfWork unitOfWork, INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, IProjectFoldersRepository projectFoldersRepository)
        {
            _unitOfWork = unitOfWork;
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _projectFoldersRepository = projectFoldersRepository;
        }

        public void Cleanup()
        {
            var allProjectIds = _projectScheduleQueryDomainService.GetAllProjectIds();
            var allProjectFolderIds = _projectFoldersRepository.GetForRead().FoldersById;
            var nodeSecurityConfigurations = _nodeSecurityConfigurationRepository.GetForWrite(_unitOfWork);

            // ToArray takes a snapshot of the configurations, so calling RemoveConfiguration
            // inside the loop does not change the sequence being iterated.
            foreach (var securityConfiguration in nodeSecurityConfigurations.SecurityConfigurations.ToArray())
            {
                if (securityConfiguration.IsContainerNode)
                {
                    // Project folders.
                    if (securityConfiguration.Id != _rootFolderId && !allProjectFolderIds.ContainsKey(securityConfiguration.Id))
                    {
                        // This folder has been deleted.
                        nodeSecurityConfigurations.RemoveConfiguration(securityConfiguration.Id);
                    }
                }
                else
                {
                    // These are the project.
                    if (!allProjectIds.Contains(securityConfiguration.Id))
                    {
                        // This project has been deleted.
                        nodeSecurityConfigurations.RemoveConfiguration(securityConfiguration.Id);
                    }
                }
            }
        }
    }
}
