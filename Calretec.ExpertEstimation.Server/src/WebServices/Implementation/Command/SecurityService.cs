/*
 * Serves the security web-service operations. Each request goes to the security configuration
 * query service or update service, and the result comes back, most often wrapped in a response
 * object. Most calls run inside ExecuteWork from CommandServiceBase, whose base is built from the
 * injected unit-of-work factory and lock manager. GetUserByLogin is the one operation that calls
 * the query service directly. User and node ids come from the request, except for project
 * privileges, which read both ids from the injected current context. Server privilege checks reuse
 * the node privilege check with Guid.Empty as the node.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Server.Authentication;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class SecurityService : CommandServiceBase, ISecurityService
    {
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
        private readonly ISecurityConfigurationUpdateDomainService _securityConfigurationUpdateDomainService;
        /// <summary>
        /// Supplies ProjectId and UserId only for GetProjectUserPrivileges; every other method here
        /// takes its ids from the request.
        /// </summary>
        private readonly ICurrentContext _currentContext;

        public SecurityService(ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService,
            ISecurityConfigurationUpdateDomainService securityConfigurationUpdateDomainService,
            ICurrentContext currentContext,
            Func<IUnitOfWork> unitOfWorkFactory,
            ILockManager lockManager): base(unitOfWorkFactory, lockManager)
        {
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
            _securityConfigurationUpdateDomainService = securityConfigurationUpdateDomainService;
            _currentContext = currentContext;
        }

        public GetServerSecurityStateResponse GetServerSecurityState(GetServerSecurityStateRequest request)
        {
            // Assigned inside the lambda and read after ExecuteWork returns, so if the work does
            // not run, the method returns null.
            GetServerSecurityStateResponse response = null;

            this.ExecuteWork(() => 
            {
                response = _securityConfigurationQueryDomainService.GetServerSecurityState();
                // The client id comes from AuthConfig rather than from the domain service, and it
                // replaces whatever the query put in that property.
                response.EntraClientId = AuthConfig.EntraClientId;
            });

            return response;
        }

        public ProjectUserPrivilegeResponse GetProjectUserPrivileges(GetProjectUserPrivilegesRequest request)
        {
            var privileges = this.ExecuteWork(() =>
            {
                // Nothing in the request is used here; both the project and the user are those of
                // the current context.
                return this._securityConfigurationQueryDomainService.GetProjectUserPrivileges(this._currentContext.ProjectId, this._currentContext.UserId);
            });

            // ToList copies the returned privileges into the response's list after ExecuteWork has
            // finished.
            return new ProjectUserPrivilegeResponse
            { UserPrivileges = privileges.ToList()  };
        }

        public LoginResponse GetUserByLogin(GetUserByLoginRequest request)
        {
            // Unlike the other operations, this calls the query service without ExecuteWork and
            // returns the domain result unchanged.
            return this._securityConfigurationQueryDomainService.GetUserByLogin(request.AuthenticationId, request.AuthenticationType);
        }

        public CreateLoginResponse CreateLoginWithInvitation(CreateLoginWithInvitationRequest request)
        {
            return this.ExecuteWork(() =>
            {
                return this._securityConfigurationUpdateDomainService.CreateLoginWithInvitation(request.AuthenticationId, request.AuthenticationType, request.InvitationCode, request.UserName);
            });
        }

        public PrivilegeAtNodeResponse HasPrivilegeAtNode(HasPrivilegeAtNodeRequest request)
        {
            return this.ExecuteWork(() =>
            {
                return this._securityConfigurationQueryDomainService.HasPrivilegeAtNode(request.UserId, request.NodeId, request.PrivilegeId);
            });
        }

        public PrivilegeAtNodeResponse HasServerPrivilege(HasServerPrivilegeRequest request)
        {
            return this.ExecuteWork(() =>
            {
                // Server-wide privileges are checked as a node privilege with Guid.Empty as the
                // node id, so one domain method answers both node and server questions.
                return this._securityConfigurationQueryDomainService.HasPrivilegeAtNode(request.UserId, Guid.Empty, request.ServerPrivilegeId);
            });
        }

        public GetEffectivePrivilegeForAllNodesResponse GetEffectivePrivilegeForAllNodes(GetEffectivePrivilegeForAllNodesRequest request)
        {
            // The map from node id to privilege result is passed through unchanged as
            // HasPrivilegeByNodeId.
            var privilegeByNodeId = this.ExecuteWork(() => this._securityConfigurationQueryDomainService.GetEffectivePrivilegeForAllNodes(request.UserId, request.PrivilegeId) );
            return new GetEffectivePrivilegeForAllNodesResponse
            {
                PrivilegeTypeResults = new PrivilegeTypeResultsDto
                {
                    HasPrivilegeByNodeId = privilegeByNodeId
                }
            };
        }
        public GetAllUserPrivilegesByContainerNodeIdResponse GetAllUserPrivilegesByContainerNodeId(GetAllUserPrivilegesByContainerNodeIdRequest request)
        {
            var privilegesByNodeId = this.ExecuteWork(() => this._securityConfigurationQueryDomainService.GetAllUserPrivilegesByContainerNodeId(request.UserId));
            // The response repeats request.UserId beside the per-node privileges returned for that
            // user.
            return new GetAllUserPrivilegesByContainerNodeIdResponse
            {
                UserPrivilegeResults = new UserPrivilegeResultsDto
                {
                    UserId = request.UserId,
                    PrivilegesByNodeId = privilegesByNodeId
                }
            };
        }

        public GetAllUserPrivilegesForNodesResponse GetAllUserPrivilegesForNodes(GetAllUserPrivilegesForNodesRequest request)
        {
            // Same shape as GetAllUserPrivilegesByContainerNodeId, but filled from
            // GetAllUserPrivilegesForNodes and set on UsersPrivilegeResults.
            var privilegesByNodeId = this.ExecuteWork(()=> this._securityConfigurationQueryDomainService.GetAllUserPrivilegesForNodes(request.UserId));
            return new GetAllUserPrivilegesForNodesResponse
            {
                UsersPrivilegeResults = new UserPrivilegeResultsDto
                {
                    UserId = request.UserId,
                    PrivilegesByNodeId = privilegesByNodeId
                }
            };
        }
    }
}
