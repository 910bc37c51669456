/*
 * Exposes security-group administration over HTTP under the "api" base path. Each route takes its
 * input from route parameters or the request body, calls either the query or the update domain
 * service, and returns JSON or a bare 200 OK. Read routes use only the query service. Every write
 * route calls the update service and then commits the shared unit of work, so its changes are
 * persisted only at that commit. Creating or renaming a group with a blank name throws an
 * ExpertEstimationException before the update service is called.
 */
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public partial class GroupsModule : NancyModule
    {
        /// <summary>
        /// Reads serve the GET routes; updates serve the POST routes, each followed by
        /// _unitOfWork.Commit().
        /// </summary>
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
        private readonly ISecurityConfigurationUpdateDomainService _securityConfigurationUpdateDomainService;

        /// <summary>
        /// Route patterns below are relative to the "api" base, so "groups" is served at
        /// api/groups; route segments such as {id} reach handlers through the dynamic parameter a.
        /// </summary>
        public GroupsModule(IUnitOfWork unitOfWork,
                            ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService,
                            ISecurityConfigurationUpdateDomainService securityConfigurationUpdateDomainService) : base("api")
        {
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
            _securityConfigurationUpdateDomainService = securityConfigurationUpdateDomainService;
            _unitOfWork = unitOfWork;

            Get["groups"] = _ => GetGroups();
            Get["group/{id}/users"] = a => GetUsersForGroup(a.id);
            // The project and folder routes share one lookup, GetGroupIdsForNode, and return its
            // result as JSON unchanged.
            Get["group/project/{projectId}"] = a => GetGroupsForProject(a.projectId);
            Get["group/folder/{folderId}"]   = a => GetGroupsForFolder(a.folderId);
            
            // Both node routes expect the body to be a JSON array of group Guids; nodeId comes
            // from the route.
            Post["group/addToNode/{nodeId}"] = a => AddGroupsToNode(a.nodeId);
            Post["group/removeFromNode/{nodeId}"] = a => RemoveGroupsFromNode(a.nodeId);

            Post["group"] = _ => CreateGroup();
            Post["group/{id}/users"] = a => SaveUsersForGroup(a.id);
            Post["group/{id}/remove"] = a => RemoveGroup(a.id);
            Post["group/remove-many"] = _ => RemoveGroups();
            Post["group/{id}/updateApiKey"] = a => UpdateApiKey(a.id);
            Post["group/{id}/rename"] = a => RenameGroup(a.id);
        }

        private Response UpdateApiKey(Guid id)
        {
            // The group comes from the route and only the new key from the body.
            var model = this.Bind<ApiKeyRequestModel>();
            _securityConfigurationUpdateDomainService.UpdateGroupApiKey(id, model.ApiKey);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }

        private Response SaveUsersForGroup(Guid id)
        {
            // The body is a JSON array of user Guids, passed as a whole to SetGroupUsers for the
            // group in the route.
            var model = this.Bind<Guid[]>();
            _securityConfigurationUpdateDomainService.SetGroupUsers(id, model);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }

        private Response GetUsersForGroup(Guid id)
        {
            // Two queries feed one response so the client gets the full user list plus the ids
            // already in the group.
            var selectedUsers = _securityConfigurationQueryDomainService.GetUsersForGroup(id);
            var allUsers = _securityConfigurationQueryDomainService.GetUsers();

            // Example: users "Carol" and "Ann" come out as Ann, Carol in AllUsers; if only Carol
            // is in the group, SelectedUsers holds just Carol's id as a string, matching the
            // string Id in AllUsers.
            var model = new GroupUsersModel
            {
                AllUsers = allUsers.Select(u => new UserShortModel
                {
                    Id = u.Id.ToString(),
                    Name = u.Username
                }).OrderBy(u => u.Name).ToArray(),
                SelectedUsers = selectedUsers.Select(u => u.Id.ToString()).ToArray()
            };

            return Response.AsJson(model, HttpStatusCode.OK);
        }

        private Response GetGroupsForProject(Guid projectId)
        {
            var groups = _securityConfigurationQueryDomainService.GetGroupIdsForNode(projectId);
            
            return Response.AsJson(groups, HttpStatusCode.OK);
        }

        private Response GetGroupsForFolder(Guid folderId)
        {
            var groups = _securityConfigurationQueryDomainService.GetGroupIdsForNode(folderId);
            
            return Response.AsJson(groups, HttpStatusCode.OK);
        }

        private Response GetGroups()
        {
            var dtos = this._securityConfigurationQueryDomainService.GetGroups();
            // Groups are sorted by name, and each carries its ApiKey alongside the id.
            var model = new GroupListModel
            {
                Groups = dtos.Select(g => new GroupShortModel
                {
                    Id = g.Id.ToString(),
                    Name = g.GroupName,
                    ApiKey = g.ApiKey
                })
                .OrderBy(g => g.Name)
                .ToArray()
            };

            return Response.AsJson(model, HttpStatusCode.OK);
        }

        private Response CreateGroup()
        {
            var viewModel = this.Bind<NewSecurityGroupModel>();

            // Whitespace-only names such as "  " are rejected as well as null or empty ones.
            if (viewModel.Name.IsNullOrWhiteSpace())
                throw new ExpertEstimationException("Group name is required");

            GroupDto dto = _securityConfigurationUpdateDomainService.CreateGroup(viewModel.Name,
                                                                                 viewModel.ApiKey);
            // The response is built from the dto the service returns, so the client receives the
            // id the service assigned.
            GroupShortModel model = new GroupShortModel()
            {
                Id = dto.Id.ToString(),
                Name = dto.GroupName,
                ApiKey = dto.ApiKey
            };
            // Nothing from CreateGroup is persisted until this commit.
            _unitOfWork.Commit();

            return Response.AsJson(model, HttpStatusCode.OK);
        }

        private Response RemoveGroup(Guid groupId)
        {
            _securityConfigurationUpdateDomainService.RemoveGroup(groupId);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }

        private Response RemoveGroups()
        {
            // The body is a JSON array of group Guids; all are handed to RemoveGroups in one call
            // and committed together.
            var model = this.Bind<Guid[]>();
            _securityConfigurationUpdateDomainService.RemoveGroups(model);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }

        private Response RemoveGroupsFromNode(Guid nodeId)
        {
            var groupIds = this.Bind<Guid[]>();
            _securityConfigurationUpdateDomainService.RemoveGroupsFromNode(nodeId, groupIds);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }

        private Response AddGroupsToNode(Guid nodeId)
        {
            var groupIds = this.Bind<Guid[]>();
            _securityConfigurationUpdateDomainService.AddGroupsToNode(nodeId, groupIds);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }

        private Response RenameGroup(Guid groupId)
        {
            // Rename reuses the create model; only Name is read here and any ApiKey in the body is
            // ignored.
            var viewModel = this.Bind<NewSecurityGroupModel>();

            if (viewModel.Name.IsNullOrWhiteSpace())
                throw new ExpertEstimationException("Group name is required");

            // The update service is reached only after the name check passes, and the new name
            // takes effect at the following commit.
            _securityConfigurationUpdateDomainService.RenameGroup(groupId, viewModel.Name);
            _unitOfWork.Commit();

            return HttpStatusCode.OK;
        }
    }
}
