/*
 * Exposes HTTP endpoints for reading and changing privilege assignments on nodes and security
 * groups, plus a server-wide option for whether privileges are inherited when projects are copied.
 * Each handler binds its input from the route or the request body. It then calls the security
 * query or update domain service and answers with JSON, a status code or a boolean. Handlers that
 * change data call Commit on the shared unit of work after the update call, so nothing is
 * committed if that call throws. Privilege trees sent to clients are built by PrivilegeNodeBuilder
 * from the static privilege type lists on Privilege.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public partial class SecurityPrivilegeModule : NancyModule
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectFoldersRepository _foldersRepository;
        /// <summary>
        /// All reads go through the query service and all writes through the update service; writes
        /// become durable only through the unit of work's Commit.
        /// </summary>
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
        private readonly ISecurityConfigurationUpdateDomainService _securityConfigurationUpdateDomainService;
        private readonly IServerOptionsQueryService _serverOptionsQueryService;
        private readonly IServerConfigurationDomainService _serverConfigurationDomainService;

        /// <summary>
        /// The base path "api" prefixes every route registered below, so the first route answers at
        /// api/privilegeoptions.
        /// </summary>
        public SecurityPrivilegeModule(
            IProjectRepository projectRepository,
            IProjectFoldersRepository foldersRepository,
            ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService,
            ISecurityConfigurationUpdateDomainService securityConfigurationUpdateDomainService,
            IServerOptionsQueryService serverOptionsQueryService,
            IServerConfigurationDomainService serverConfigurationDomainService,
            IUnitOfWork unitOfWork) : base("api")
        {
            _projectRepository = projectRepository;
            _foldersRepository = foldersRepository;
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
            _securityConfigurationUpdateDomainService = securityConfigurationUpdateDomainService;
            _serverOptionsQueryService = serverOptionsQueryService;
            _serverConfigurationDomainService = serverConfigurationDomainService;
            _unitOfWork = unitOfWork;

            Get["privilegeoptions"] = _ => GetServerOptions();
            Post["privilegeoptions"] = _ => UpdateServerOptions();

            Get["privilegeAssignment/listPrivileges"] = _ => ListPrivileges();
            Get["privilegeAssignment/getPrivilegesForNode/{nodeId}/{groupId}"] = p => GetPrivilegesForNode(p.nodeId, p.groupId);
            // The route gives the node first, but the handler takes the group first, so the
            // arguments are passed in swapped order to match.
            Get["privilegeAssignment/privileges/{nodeId}/{groupId}"] = p => GetNodePrivilegesForGroup(p.groupId, p.nodeId);
            Post["privilegeAssignment/privileges"] = _ => SaveProjectPrivilegesForGroup();
            Post["privilegeAssignment/setInherited/{nodeId}"] = p => SetNodeInheritance(p.nodeId);
            Get["privilegeAssignment/copyParentPrivileges/{nodeId}"] = p => CopyEffectiveParentPrivilegesToNode(p.nodeId);
            Get["privilegeAssignment/resetServerSecurityPrivileges"] = _ => ResetAllSecurityConfigurations();
            Get["privilegeAssignment/cloneGroups/{nodeId}/{donorNodeId}"] = p => CloneGroupsFromNode(p.nodeId, p.donorNodeId);
            Post["privilegeAssignment/cloneGroup"] = _ => CloneGroupPrivilegesFromGroup();

            // The value is discarded. Reading it only runs the getter, and any static
            // initialisation of Privilege, when the module is constructed rather than on the first
            // request.
            _ = Privilege.PrivilegeTypes;
        }
        
        private Response GetServerOptions()
        {
            // The lowercase property name is the JSON field the client reads.
            var model = new ServerPrivilegesOptionsModel
            {
                inheritWhenCopying = _securityConfigurationQueryDomainService.GetServerPrivilegeAssignmentOptions().InheritPrivilegesWhenCopyingProjects
            };

            return Response.AsJson(model);
        }

        private Response UpdateServerOptions()
        {
            // Binds the same model shape that GetServerOptions returns, so a client can post back
            // what it read.
            var model = this.Bind<ServerPrivilegesOptionsModel>();

            _securityConfigurationUpdateDomainService.SetPrivilegeAssignmentOptions(model.inheritWhenCopying);

            return HttpStatusCode.OK;
        }

        private bool CloneGroupsFromNode(Guid nodeId, Guid donorNodeId)
        {
            // Exceptions from the clone or the commit are logged and not rethrown. If cloning
            // throws, Commit is never reached, and the caller still receives true.
            try
            {
                _securityConfigurationUpdateDomainService.CloneGroups(nodeId, donorNodeId);
                _unitOfWork.Commit();
            }
            catch (Exception e)
            {
                Log.Error(e, "While cloning node privileges");
            }

            return true;
        }

        private bool CloneGroupPrivilegesFromGroup()
        {
            // The body names both a target node and group and a donor node and group.
            var model = this.Bind<CloneGroupsModel>();

            try
            {
                this._securityConfigurationUpdateDomainService.CloneGroupPrivilegesFromGroup(model.NodeId, model.GroupId, model.DonorNodeId, model.DonorGroupId);
                this._unitOfWork.Commit();
            }
            catch (Exception e)
            {
                Log.Error(e, "While cloning group privileges");
            }

            return true;
        }

        private bool ResetAllSecurityConfigurations()
        {
            // Unlike the clone handlers, this one reports failure as false, so callers can tell a
            // failed reset from a successful one.
            try
            {
                _securityConfigurationUpdateDomainService.ResetAllSecurityConfigurations();
                _unitOfWork.Commit();
            }
            catch (Exception e)
            {
                Log.Error(e, "While resetting security");
                return false;
            }

            return true;
        }

        private Response ListPrivileges()
        {
            // The permission set holds the id of every privilege type, which is the same list
            // passed as candidates below.
            var permissions = Privilege.PrivilegeTypes.Select(t => new PrivilegeDto(t.Value)).Select(i => i.Id).ToHashSet();

            var root = PrivilegeNodeBuilder.ResolveRootPrivilegeNode(
                Privilege.PrivilegeTypes.Select(t => new PrivilegeDto(t.Value)).ToArray()
                , 
                permissions, "");

            return Response.AsJson(root);
        }
        
        private Response GetPrivilegesForNode(Guid nodeId, Guid userId)
        {
            // The ids are collected into a set so the builder can check membership per privilege.
            var permissions = _securityConfigurationQueryDomainService.GetProjectUserPrivileges(nodeId, userId).Select(i => i.Id).ToHashSet();

            var root = PrivilegeNodeBuilder.ResolveRootPrivilegeNode(
                Privilege.PrivilegeTypes.Select(t => new PrivilegeDto(t.Value)).ToArray()
                , 
                permissions, "");

            return Response.AsJson(root);
        }
        
         private Response SaveProjectPrivilegesForGroup()
        {
            // The body carries a nested privilege tree, which is flattened before saving.
            var updateModel = this.Bind<UpdateNodePrivilegesForGroupModel>();

            // Only ids whose Granted flag is true are sent to the update service. For a tree with
            // A granted and a child with B not granted, gids is [A].
            var gids = GetPrivilegesFromNode(updateModel.Privileges).Where(p => p.Granted).Select(p => p.Id).ToArray();

            _securityConfigurationUpdateDomainService.SetNodeGroupPrivileges(updateModel.NodeId, updateModel.GroupId, gids);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }

        /// <summary>
        /// Walks the tree lazily and depth-first, yielding every descendant's privileges before the
        /// node's own. A root holding A with a child holding B yields B, then A. Nothing runs until
        /// the result is enumerated, so a null Children or Privileges only throws at that point.
        /// </summary>
        private IEnumerable<GroupPrivilegeModel> GetPrivilegesFromNode(GroupPrivilegeNodeModel node)
        {
            foreach (var child in node.Children.SelectMany(GetPrivilegesFromNode))
            {
                yield return child;
            }

            foreach (var privilege in node.Privileges)
            {
                yield return privilege;
            }
        }
        
        private Response GetNodePrivilegesForGroup(Guid groupId, Guid nodeId)
        {
            var permissions = _securityConfigurationQueryDomainService.GetNodeGroupPrivileges(nodeId, groupId).Select(p => p.Id).ToHashSet();

            // Candidates are the project privilege types followed by the folder privilege types.
            var list = Privilege.ProjectPrivilegeTypes.Select(t => new PrivilegeDto(t.Value)).ToList();

            list.AddRange(
                Privilege.FolderPrivilegeTypes.Select(t => new PrivilegeDto(t.Value)).ToArray());

            // The empty Guid stands for the server-level node, the only case where server
            // privilege types are offered as candidates.
            if (nodeId == Guid.Empty)
            {
                list.AddRange(
                    Privilege.ServerPrivilegeTypes.Select(t => new PrivilegeDto(t.Value)).ToArray());
            }

            var root = PrivilegeNodeBuilder.ResolveRootPrivilegeNode(list, permissions, "");

            var model = new ProjectPrivilegesModel
            {
                IsInherited = _securityConfigurationQueryDomainService.AreNodePrivilegesInherited(nodeId).NodePrivilegesInherited,
                ProjectPrivileges = root
            };

            return Response.AsJson(model);
        }

        private Response CopyEffectiveParentPrivilegesToNode(Guid nodeId)
        {
            // The domain service reports whether anything changed, so a commit happens only when
            // there is something to persist.
            var hasChanged =_securityConfigurationUpdateDomainService.CopyEffectiveParentPrivilegesToNode(nodeId);

            if (hasChanged)
            {
                _unitOfWork.Commit();
            }

            // Returns OK when privileges were copied and NoResponse when nothing changed.
            return hasChanged ? HttpStatusCode.OK : HttpStatusCode.NoResponse;
        }

        private Response SetNodeInheritance(Guid nodeId)
        {
            // The request body is bound directly to a bool, which becomes the node's new inherited
            // flag.
            var isChecked = this.Bind<bool>();

            _securityConfigurationUpdateDomainService.SetNodeIsInherited( nodeId, isChecked);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }
    }
}
