/*
 * Handles a request to update the server policy configuration. Inside ExecuteWork from
 * CommandServiceBase, the request goes to the injected domain service. That service's result and
 * its out message are then packed into a ServerPoliciesSaveResponse.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public partial class PoliciesCommandService : CommandServiceBase, IPoliciesCommandService
    {
        public PoliciesCommandService(System.Func<IUnitOfWork> unitOfWorkFactory, ILockManager lockManager, IServerPoliciesConfigurationUpdateDomainService serverPoliciesConfigurationUpdateDomainService) : base(unitOfWorkFactory, lockManager)
        {
            // This is the only collaborator beyond those handed to the base constructor, and it
            // does all of the policy update work.
            _serverPoliciesConfigurationUpdateDomainService = serverPoliciesConfigurationUpdateDomainService;
        }
        
        public ServerPoliciesSaveResponse UpdateServerPolicyConfiguration(ServerPoliciesSaveRequest saveRequest)
        {
            return ExecuteWork(() =>
            {
                string saveResponseMessage;
                // The domain service reports its outcome through the return value and a message
                // through the out parameter, and both are copied into the response unchanged.
                var result = _serverPoliciesConfigurationUpdateDomainService.UpdateServerPolicyConfiguration(
                    saveRequest, out saveResponseMessage);

                return new ServerPoliciesSaveResponse { ConfigurationSaved = result, ResponseMessage = saveResponseMessage};
            });
        }
    }
}
