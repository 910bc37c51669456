/*
 * Builds the flat node list for the project tree: projects from the schedule query service and
 * folders from the folder repository become ProjectListNodeDto entries, each tagged with
 * inheritance and privilege flags. GetNodeSecurityState first turns every security configuration
 * into a lookup keyed by node id, then GetProjectsList reads both sources and looks up each node
 * in it. Nodes are linked only through ParentId, so callers rebuild the hierarchy themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Projects;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectListQueryDomainService : DomainService, IProjectListQueryDomainService
    {
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;

        public ProjectListQueryDomainService(IProjectFoldersRepository projectFoldersRepository, IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
                                             INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository)
        {
            _projectFoldersRepository = projectFoldersRepository;
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        }

        /// <summary>
        /// Projects come first, sorted by name, then folders, sorted by name, and the two groups
        /// are never interleaved. The security lookup is built before the try block, so a failure
        /// there reaches the caller instead of being logged here.
        /// </summary>
        public IEnumerable<ProjectListNodeDto> GetProjectsList()
        {
            IDictionary<Guid, ProjectListNodeSecurityStateDto> nodeSecurityStateByNodeId = GetNodeSecurityState();
            List<ProjectListNodeDto> list = new List<ProjectListNodeDto>();
            try
            {
                // The outer query passes items through unchanged. Each project id must be in the
                // security lookup; a missing id makes the indexer throw and sends control to the
                // catch below.
                list.AddRange(from p in (from p in _projectScheduleQueryDomainService.GetProjectMetaDataById().Values
                                         orderby p.Name
                                         select new ProjectListNodeDto
                                         {
                                             ParentId = p.FolderId,
                                             Id = p.Id,
                                             Label = p.Name,
                                             IsContainerNode = false,
                                             IsInherited = nodeSecurityStateByNodeId[p.Id].IsInherted,
                                             PrivilegesAssigned = nodeSecurityStateByNodeId[p.Id].PrivilegesAssigned
                                         }) select p);
                // The project count is kept so the folder count can be logged as a difference; for
                // example, 5 projects and then a list of 8 gives 3 folders.
                int num = list.Count;
                Log.Verbose($"[PLQDS] Added nodes for {num} projects");
                // Folders use the same lookup and ordering. A folder's ParentId is its own parent,
                // while a project's comes from its FolderId.
                list.AddRange(from f in (from f in _projectFoldersRepository.GetForRead().Folders
                                         orderby f.Name
                                         select new ProjectListNodeDto
                                         {
                                             Id = f.Id,
                                             Label = f.Name,
                                             IsContainerNode = true,
                                             ParentId = f.ParentId,
                                             IsInherited = nodeSecurityStateByNodeId[f.Id].IsInherted,
                                             PrivilegesAssigned = nodeSecurityStateByNodeId[f.Id].PrivilegesAssigned
                                         }) select f);
                Log.Verbose($"[PLQDS] Added nodes for {checked(list.Count - num)} project folders");
            }
            catch (Exception exception)
            {
                // Any failure while building nodes is logged and swallowed, so the caller gets the
                // entries added before it rather than an exception.
                Log.Error(exception, "Error while creating ProjectListNodeDto collection");
            }
            return list;
        }

        /// <summary>
        /// Maps each configuration id to a state. An inherited node always counts as having
        /// privileges; otherwise the flag is set only when at least one group holds a non-empty
        /// privilege set, and it stays at its default when none does. Dictionary.Add throws on a
        /// repeated id.
        /// </summary>
        private IDictionary<Guid, ProjectListNodeSecurityStateDto> GetNodeSecurityState()
        {
            IEnumerable<NodeSecurityConfiguration> securityConfigurations = _nodeSecurityConfigurationRepository.GetForRead().SecurityConfigurations;
            Dictionary<Guid, ProjectListNodeSecurityStateDto> dictionary = new Dictionary<Guid, ProjectListNodeSecurityStateDto>();
            foreach (NodeSecurityConfiguration item in securityConfigurations)
            {
                Log.Verbose($"[PLQDS] Getting node security state for {item.Id}");
                ProjectListNodeSecurityStateDto projectListNodeSecurityStateDto = new ProjectListNodeSecurityStateDto
                {
                    IsInherted = item.IsInherited
                };
                if (item.IsInherited)
                {
                    projectListNodeSecurityStateDto.PrivilegesAssigned = true;
                }
                else
                {
                    // Stops at the first group that has privileges; for groups holding {} and
                    // {p1}, the flag is set on the second and any later groups are skipped.
                    foreach (KeyValuePair<Guid, ISet<Guid>> groupPrivilege in item.GroupPrivileges)
                    {
                        if (groupPrivilege.Value.Any())
                        {
                            projectListNodeSecurityStateDto.PrivilegesAssigned = true;
                            break;
                        }
                    }
                }
                dictionary.Add(item.Id, projectListNodeSecurityStateDto);
            }
            Log.Debug($"[PLQDS] Projects List security states created for {dictionary.Count} nodes");
            return dictionary;
        }
    }
}
