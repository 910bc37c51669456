/*
 * Reads the server-wide configuration from the configuration domain service and returns parts of
 * it to clients. It returns either the chat switch alone, or the chat, offline messaging and mail
 * settings together. Neither method reads its request or any project id, so the answer depends
 * only on what GetServerConfiguration returns.
 */
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.ServerOptions.Query;
using Calretec.ExpertEstimation.Dtos.ServerOptions;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class ServerOptionsQueryService : IServerOptionsQueryService
    {
        private readonly IServerConfigurationDomainService _serverConfigurationDomainService;
        public ServerOptionsQueryService(IServerConfigurationDomainService serverConfigurationDomainService)
        {
            _serverConfigurationDomainService = serverConfigurationDomainService;
        }

        /// <summary>
        /// GetServerConfiguration is called afresh on each request, and nothing is cached here, so
        /// a changed chat setting shows on the next call.
        /// </summary>
        public GetChatStateResponse GetChatState(GetChatStateRequest request)
        {
            var serverConfiguaration = _serverConfigurationDomainService.GetServerConfiguration();
            return new GetChatStateResponse()
            {
                IsEnabled = serverConfiguaration.ChatEnabled
            };
        }

        public GetConversationSettingsResponse GetConversationSettings(GetConversationSettingsRequest request)
        {
            var serverConfiguaration = _serverConfigurationDomainService.GetServerConfiguration();

            // Eight fields are copied one by one into the DTO. A setting added to the server
            // configuration does not reach clients until it is added here too.
            var conversationSettingsDto = new ConversationSettingsDto()
            {
                ChatEnabled = serverConfiguaration.ChatEnabled,
                OfflineMessagingEnabled = serverConfiguaration.OfflineMessagingEnabled,
                MailHost = serverConfiguaration.MailHost,
                MailPort = serverConfiguaration.MailPort,
                IgnoreTLS = serverConfiguaration.IgnoreTLS,
                MailUsername = serverConfiguaration.MailUsername,
                MailPassword = serverConfiguaration.MailPassword,
                MailFromAddress = serverConfiguaration.MailFromAddress
            };

            return new GetConversationSettingsResponse()
            {
                ConversationSettings = conversationSettingsDto
            };
        }
    }
}
