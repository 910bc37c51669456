/*
 * Serves the server options API under the "api" base path: reading and saving the server
 * configuration, sending a test mail and cleaning the cache. Reads and writes go through the
 * server configuration domain service, and changes are saved with a unit of work commit. The
 * security on/off state is handled separately by the security query and update services.
 */
using System;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure.Services;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using Serilog.Events;
using Calretec.ExpertEstimation.Dtos.ServerOptions;
using Calretec.ExpertEstimation.Domain.Massaging;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public partial class ServerOptionsModule : NancyModule
    {
        private readonly IServerConfigurationDomainService _serverConfigurationDomainService;
        private readonly ISecurityConfigurationQueryDomainService _securityConfigurationQueryDomainService;
        private readonly ISecurityConfigurationUpdateDomainService _securityConfigurationUpdateDomainService;
        private readonly ICacheCleaner _cacheCleaner;

        public ServerOptionsModule(IUnitOfWork unitOfWork, ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService, ISecurityConfigurationUpdateDomainService securityConfigurationUpdateDomainService,
            IServerConfigurationDomainService serverConfigurationDomainService, ICacheCleaner cacheCleaner, ISendTestMessages testMessageSender, IConnectedClientManager connectedClientManager) : base("api")
        {
            _serverConfigurationDomainService = serverConfigurationDomainService;
            _unitOfWork = unitOfWork;
            _securityConfigurationQueryDomainService = securityConfigurationQueryDomainService;
            _securityConfigurationUpdateDomainService = securityConfigurationUpdateDomainService;
            _cacheCleaner = cacheCleaner;
            _testMessageSender = testMessageSender;
            _connectedClientManager = connectedClientManager;
            // With the "api" base path, these routes become api/options, api/testMailSettings and
            // api/cleanCache.
            Get["options"] = _ => GetServerOptions();
            Post["options"] = _ => UpdateServerOptions();
            Post["testMailSettings"] = _ => TestMailSettings();
            Get["cleanCache"] = _ => CleanCache();
        }

        private Response UpdateServerOptions()
        {
            var model = this.Bind<ServerOptionsModel>();
            // Only a change in the security flag is blocked while clients are connected.
            // Submitting the current value again passes this check even if users are online.
            var securityChanged = _securityConfigurationQueryDomainService.GetServerSecurityState().SecurityEnabled !=
                                  model.SecurityEnabled;
            if (securityChanged && _connectedClientManager.HasConnectedClients())
            {
                // Returns 409 before anything is modified, so no part of the submitted options is
                // applied.
                return Response.AsJson(
                        new
                        {
                            message =
                                "Enabling or disabling Security is not possible while there are connected users. Changes have not been saved. Ensure users are disconnected and try again."
                        }, HttpStatusCode.Conflict);
            }

            var serverConfiguration = _serverConfigurationDomainService.GetServerConfiguration();
            // An unparsable name leaves the stored level unchanged instead of failing the request.
            // By default, Enum.TryParse matches the names case-sensitively.
            if (Enum.TryParse(model.SelectedLoggingLevel, out LogEventLevel level))
            {
                serverConfiguration.SetLoggingLevel(level);
            }
            // One of the two security calls runs on every save, even when the flag is unchanged
            // from the stored state.
            if (model.SecurityEnabled)
            {
                _securityConfigurationUpdateDomainService.EnableServerSecurity();
            }
            else
            {
                _securityConfigurationUpdateDomainService.DisableServerSecurity();
            }
            serverConfiguration.UpdateApiKeysEnabled(model.ApiKeysEnabled);

            serverConfiguration.UpdateConversationSettings(new ConversationSettingsDto
            {
                ChatEnabled = model.ChatEnabled,
                OfflineMessagingEnabled = model.OfflineMessagingEnabled,
                MailHost = model.MailHost,
                MailPort = model.MailPort,
                IgnoreTLS = model.IgnoreTLS,
                MailFromAddress = model.MailFromAddress,
                MailUsername = model.MailUsername,
                MailPassword = model.MailPassword.SecureString()
            });

            serverConfiguration.UpdateServerDiscoverable(model.IsServerDiscoverable, model.ServerDiscoverableName, model.ServerDiscoverablePort);

            // Update must come before Commit. Otherwise the configuration changes made above would
            // not be saved.
            _unitOfWork.Update(serverConfiguration);
            _unitOfWork.Commit();
            return HttpStatusCode.OK;
        }

        private Response GetServerOptions()
        {
            var serverConfiguration = _serverConfigurationDomainService.GetServerConfiguration();
            // Sends every LogEventLevel name, so the client can offer the whole list and send one
            // back as SelectedLoggingLevel.
            var loggingLevels = Enum.GetNames(typeof(LogEventLevel));

            var model = new ServerOptionsModel
            {
                SecurityEnabled = _securityConfigurationQueryDomainService.GetServerSecurityState().SecurityEnabled,
                SelectedLoggingLevel = serverConfiguration.LoggingLevel.ToString(),
                LoggingLevels = loggingLevels,
                ChatEnabled = serverConfiguration.ChatEnabled,
                OfflineMessagingEnabled = serverConfiguration.OfflineMessagingEnabled,
                IgnoreTLS = serverConfiguration.IgnoreTLS,
                MailHost = serverConfiguration.MailHost,
                MailPort = serverConfiguration.MailPort,
                MailUsername = serverConfiguration.MailUsername,
                MailPassword = serverConfiguration.MailPassword.UnsecureString(),
                MailFromAddress = serverConfiguration.MailFromAddress,
                IsServerDiscoverable = serverConfiguration.IsServerDiscoverable,
                ServerDiscoverableName = serverConfiguration.ServerDiscoverableName,
                ServerDiscoverablePort = serverConfiguration.ServerDiscoverablePort,
                ApiKeysEnabled = serverConfiguration.ApiKeysEnabled ?? true,
                ApiEnabled = ServerConfigurationHelper.ApiEnabled
            };
            return Response.AsJson(model, HttpStatusCode.OK);
        }

        private bool TestMailSettings()
        {
            // Binds the same ServerOptionsModel used for saving, but only the mail fields and
            // TestEmailRecipient are read. Nothing is saved, so unsaved settings can be tested
            // first.
            var model = this.Bind<ServerOptionsModel>();
            return SendTestEmail(model.MailHost, model.MailPort, model.IgnoreTLS, model.MailUsername, model.MailPassword.SecureString(),
                model.MailFromAddress, model.TestEmailRecipient);
        }

        private bool SendTestEmail(string host, int port, bool ignoreTls, string username, byte[] password, string fromAddress, string recipient)
        {
            // The arguments are reordered here: the sender takes ignoreTls after password, and
            // recipient before fromAddress. The method returns true only once this call returns;
            // any exception it throws propagates.
            _testMessageSender.SendTestMessage(host, port, username, password, ignoreTls, recipient, fromAddress);
            return true;
        }

        private Response CleanCache()
        {
            // CleanUnused reports success as a bool, which is mapped to 200 or 500 with no body.
            var cleaned = _cacheCleaner.CleanUnused();
            return cleaned ? HttpStatusCode.OK : HttpStatusCode.InternalServerError;

        }

    }
}
