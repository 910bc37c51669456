/*
 * Exposes HTTP endpoints under the "api" prefix for managing users: creating, listing, renaming
 * and removing them, reading and setting their groups and administrator flag, and fetching an
 * invitation code. Each handler binds or reads request data and calls the query domain service for
 * reads or the update domain service for changes. After an update-service call it commits the
 * shared unit of work, then returns JSON or 200 OK. Handlers that only query return without
 * committing.
 */
using System;
using System.Linq;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WebSites.Models;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
	public partial class UsersModule : NancyModule
	{
		public UsersModule(IUnitOfWork unitOfWork, ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService, ISecurityConfigurationUpdateDomainService securityConfigurationUpdateDomainService)
			: base("api")
		{
			_unitOfWork = unitOfWork;
			_securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
			_securityConfigurationUpdateDomainService = securityConfigurationUpdateDomainService;

			// Paths are relative to the "api" base, so for example POST api/user/{id}/rename
			// reaches RenameUser with the {id} segment as its argument.
			Post["user"] = _ => CreateUser();
			Get["users"] = _ => GetUsers();
			Get["user/{id}/groups"] = a => GetGroupsForUser(a.id);
			Post["user/{id}/groups"] = a => SaveGroupsForUser(a.id);
			Get["user/{id}/invitation"] = a => GetInvitationCode(a.id);
			Post["user/{id}/remove"] = a => RemoveUser(a.id);
			Post["user/remove-many"] = _ => RemoveUsers();
			Post["user/{id}/rename"] = a => RenameUser(a.id);
		}

		private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
		private readonly ISecurityConfigurationUpdateDomainService _securityConfigurationUpdateDomainService;

		private Response GetInvitationCode(Guid id)
		{
			// The code comes from the update service, so the commit that follows persists whatever
			// that service changed while producing it.
			var code = _securityConfigurationUpdateDomainService.GetInvitationCodeForUser(id);
			_unitOfWork.Commit();
			return Response.AsJson(code);
		}

		private Response SaveGroupsForUser(Guid id)
		{
			var userGroups = this.Bind<UserModel>();
			// Only IsAdministrator and GroupIds are read from the bound body; the route id, not
			// the body, picks the user.
			_securityConfigurationUpdateDomainService.SetUserGroups(id, userGroups.IsAdministrator, userGroups.GroupIds);
			_unitOfWork.Commit();
			return HttpStatusCode.OK;
		}

		private Response GetGroupsForUser(Guid id)
		{
			var userGroups = _securityConfigurationQueryDomainService.GetGroupsForUser(id);
			var allGroups = _securityConfigurationQueryDomainService.GetGroups();

			// SelectedGroups holds ids in the same string form as AllGroups entries, so a client
			// can match them directly.
			var result = new UserGroupsModel
			{
				AllGroups = allGroups.Select(g => new GroupShortModel() { Id = g.Id.ToString(), Name = g.GroupName }).OrderBy(g => g.Name).ToArray(),
				SelectedGroups = userGroups.Select(g => g.Id.ToString()).ToArray()
			};

			return Response.AsJson(result);
		}

		private Response GetUsers()
		{
			var users = _securityConfigurationQueryDomainService.GetUsers();

			var result = new UserListModel
			{
				Users = users.Select(u => new UserShortModel(u.Id.ToString(), u.Username, u.Invitation, u.IsAdministrator)).OrderBy(u => u.Name).ToArray()
			};

			return Response.AsJson(result);
		}

		private Response CreateUser()
		{
			var user = this.Bind<NewUserGroupModel>();
			// An empty or whitespace-only name throws before any service call, so nothing is
			// committed.
			if (user.Username.IsNullOrWhiteSpace())
			{
				throw new ExpertEstimationException("Username is required");
			}

			_securityConfigurationUpdateDomainService.CreateUser(user.Username);

			_unitOfWork.Commit();

			return HttpStatusCode.OK;
		}

		private Response RemoveUser(Guid userId)
		{
			_securityConfigurationUpdateDomainService.RemoveUser(userId);
			_unitOfWork.Commit();
			return HttpStatusCode.OK;
		}

		private Response RemoveUsers()
		{
			// The body is a JSON array of user ids, and all the removals share the single commit
			// below.
			var ids = this.Bind<Guid[]>();
			_securityConfigurationUpdateDomainService.RemoveUsers(ids);
			_unitOfWork.Commit();
			return HttpStatusCode.OK;
		}

		private Response RenameUser(Guid userId)
		{
			var data = this.Bind<NewUserGroupModel>();
			if (data.Username.IsNullOrWhiteSpace())
			{
				throw new ExpertEstimationException("Username is required");
			}
			_securityConfigurationUpdateDomainService.RenameUser(userId, data.Username);
			_unitOfWork.Commit();
			return HttpStatusCode.OK;
		}
	}
}
