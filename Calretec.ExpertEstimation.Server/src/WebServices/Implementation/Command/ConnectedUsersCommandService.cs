/*
 * Handles registration of connected users. It issues user token ids only to callers that present
 * this server's token id, registers a user's token against the current client, and updates a
 * user's contact details. The server token id is read once from the server configuration at
 * construction and compared on every token request.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.Features.Conversations;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ConnectedUsersCommandService : CommandServiceBase, IConnectedUsersCommandService
    {
        private readonly IConnectedUsersManager _connectedUsersManager;
        private readonly ICurrentContext _currentContext;

        /// <summary>
        /// Captured in the constructor, so a configuration change made later is not seen by this
        /// instance.
        /// </summary>
        private Guid _serverTokenId;
        public ConnectedUsersCommandService(Func<IUnitOfWork> unitOfWorkFactory, IConnectedUsersManager connectedUsersManager, ILockManager lockManager,
            IServerConfigurationRepository serverConfigurationRepository, ICurrentContext currentContext) : base(unitOfWorkFactory, lockManager)
        {
            _connectedUsersManager = connectedUsersManager;
            _currentContext = currentContext;
            var serverConfiguration = serverConfigurationRepository.GetConfiguration();
            _serverTokenId = serverConfiguration.ServerTokenId;
        }

        public RequestUserTokenIdResponse RequestUserTokenId(RequestUserTokenIdRequest request)
        {
            // A mismatched server token yields Guid.Empty instead of an error, and the
            // connected-users manager is not called at all. This call is not wrapped in
            // ExecuteWork.
            return new RequestUserTokenIdResponse
            {
                TokenId = request.ServerTokenId != _serverTokenId ? Guid.Empty : _connectedUsersManager.CreateKnownUserId(request.Username, request.WindowsUserSddl)
            };
        }

        public RegisterUserTokenIdResponse RegisterUserTokenId(RegisterUserTokenIdRequest request)
        {
            // The client id comes from the current context, not from the request, and the response
            // carries no data.
            ExecuteWork(() => _connectedUsersManager.RegisterUserTokenId(request.UserRegistrationInformation,_currentContext.ClientId));
            return new RegisterUserTokenIdResponse();
        }

        public UpdateUserDetailsResponse UpdateUserDetails(UpdateUserDetailsRequest request)
        {
            // The request's fields are copied one to one into the DTO, and the manager's result
            // becomes the response's UpdateUserDetails value.
            return new UpdateUserDetailsResponse{UpdateUserDetails = ExecuteWork(() => _connectedUsersManager.UpdateUserDetails(new RegisterUserDetailsConnectedDto
            {
                UserTokenId = request.UserTokenId,
                DisplayName = request.DisplayName,
                EmailAddress = request.EmailAddress,
                PhoneNumber = request.PhoneNumber,
                EnableOfflineMessages = request.EnableOfflineMessages
            }))};
        }
    }
}
