/*
 * Exports and imports a project's group-privilege security settings. Export looks up the project's
 * own entry in the node security configuration list. ExportEffectivePrivilegesForProjectClone
 * instead asks the query service for the configuration currently in effect for the node. Both turn
 * the group-to-privileges pairs into one export entry per group, and both fall back to a model
 * marked as inherited when nothing is found. Import does not write the repository itself; it hands
 * any non-empty group list to the project schedule import service.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{   
    public class ProjectSecurityImportExportDomainService : DomainServiceThatWritesAggregates, IProjectSecurityImportExportDomainService
    {
        private readonly INodeSecurityConfigurationRepository _projectSecurityConfigurationRepository;
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
        private readonly IImportProjectScheduleDomainService _importProjectScheduleDomainService;

        public ProjectSecurityImportExportDomainService(IUnitOfWork unitOfWork,
            ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService,
            INodeSecurityConfigurationRepository projectSecurityConfigurationRepository,
            IImportProjectScheduleDomainService importProjectScheduleDomainService) : base(unitOfWork)
        {
            _projectSecurityConfigurationRepository = projectSecurityConfigurationRepository;
            _importProjectScheduleDomainService = importProjectScheduleDomainService;
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
        }

        public ProjectSecurityConfigurationExportModel Export(Guid projectId)
        {
            // SingleOrDefault returns null when the project has no entry of its own, and throws if
            // more than one entry has the project's id.
            var projectPrivileges = _projectSecurityConfigurationRepository.GetForRead()
                .SecurityConfigurations.SingleOrDefault(i => i.Id == projectId);

            if (projectPrivileges == null)
            {
                // A project without its own entry is reported as inheriting, and GroupPrivileges
                // is left unset.
                return new ProjectSecurityConfigurationExportModel()
                {
                    IsInherited = true
                };
            }

            return new ProjectSecurityConfigurationExportModel()
            {
                IsInherited = projectPrivileges.IsInherited,
                GroupPrivileges = projectPrivileges.GroupPrivileges.Select(k => new GroupSecurityConfigurationExportModel()
                {
                    GroupId = k.Key,
                    Privileges = k.Value.ToArray()
                }).ToArray()
            };
        }

        //Need to copy the effective privileges for a project, not the actual project configuration itself
        public ProjectSecurityConfigurationExportModel ExportEffectivePrivilegesForProjectClone(Guid clonedProjectId)
        {            
            var projectEffectivePrivileges = _securityConfigurationQueryDomainService.ResolveCurrentEffectiveSecurityConfigurationForNode(clonedProjectId);            
            // The null fallback and the mapping match Export; only the source of the configuration
            // differs.
            if (projectEffectivePrivileges == null)
            {
                return new ProjectSecurityConfigurationExportModel()
                {
                    IsInherited = true
                };
            }

            return new ProjectSecurityConfigurationExportModel()
            {
                IsInherited = projectEffectivePrivileges.IsInherited,
                GroupPrivileges = projectEffectivePrivileges.GroupPrivileges.Select(k => new GroupSecurityConfigurationExportModel()
                {
                    GroupId = k.Key,
                    Privileges = k.Value.ToArray()
                }).ToArray()
            };
        }

        public void Import(IProjectImportContext projectImportContext)
        {
            var groupPrivileges = projectImportContext.ExportModel.SecurityConfiguration;            
            // A missing model, a null group list and an empty group list all return without a
            // call, so an inherited-only model changes nothing on the target project.
            if (groupPrivileges?.GroupPrivileges == null || groupPrivileges.GroupPrivileges.Length == 0)
            {
                return;
            }
            // The whole configuration model is passed along with the new project's id, including
            // IsInherited and not just the groups.
            _importProjectScheduleDomainService.ImportProjectGroupPrivileges(projectImportContext.ProjectId, groupPrivileges);
        }

    }
}
