/*
 * Sends plain-text email over SMTP with MailKit. Connection settings are fetched from the server
 * options query service at construction and cached in a field. UpdateSettings reloads that cache,
 * and SendMessage can override it for a single call with a temporary settings object.
 * SendTestMessage builds such an object from raw values, so unsaved settings can be tried without
 * touching the cache. Each send creates a new client, connects with StartTls unless TLS is
 * ignored, authenticates with NTLM when needed, sends and disconnects, and any failure is logged
 * and rethrown.
 */
using System;
using System.Net;
using MailKit.Net.Smtp;
using MimeKit;
using Calretec.ExpertEstimation.Dtos.ServerOptions;
using Calretec.ExpertEstimation.Dtos.ServerOptions.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class SmtpMailSendingService : DomainService, ISendMailMessages, ISendTestMessages
    {
        private readonly  IServerOptionsQueryService _serverOptionsQueryService;
        /// <summary>
        /// Cached settings. Only the constructor and UpdateSettings assign this field.
        /// </summary>
        private ConversationSettingsDto _settings;

        public SmtpMailSendingService ( IServerOptionsQueryService serverOptionsQueryService )
        {
            _serverOptionsQueryService = serverOptionsQueryService;
            // Settings are read once here; later changes are not seen until UpdateSettings is
            // called.
            _settings = serverOptionsQueryService.GetConversationSettings ( new GetConversationSettingsRequest () ).ConversationSettings;
        }


        public void SendMessage(string recipientName, string recipientAddress, string subject, string messageText, ConversationSettingsDto temporarySettings = null)
        {
            // Temporary settings take precedence over the cache for this call only; the cache is
            // left unchanged.
            var settings = temporarySettings ?? _settings;

            var message = new MimeMessage();
            // The sender display name is fixed, and only the address comes from settings.
            message.From.Add(new MailboxAddress("Expert Estimation Mail Service", settings.MailFromAddress));
            message.To.Add(new MailboxAddress(recipientName, recipientAddress));
            message.Subject = subject;

            message.Body = new TextPart ( "plain" )
            {
                Text = messageText
            };

            using (var client = new SmtpClient())
            {
                // IgnoreTLS true connects without any encryption; false requires the server to
                // upgrade the connection with STARTTLS.
                var securityOption = settings.IgnoreTLS ? MailKit.Security.SecureSocketOptions.None : MailKit.Security.SecureSocketOptions.StartTls;
                try
                {
                    client.Connect(settings.MailHost, settings.MailPort, securityOption);
                    Log.Debug("Connected to mail host {MailHost}:{MailPort} - {SocketOption}",
                        settings.MailHost,
                        settings.MailPort,
                        securityOption);

                    // Authentication is always NTLM, with the user name and password from the
                    // same settings used to connect.
                    if (!client.IsAuthenticated)
                    {
                        // The stored password is converted to a plain string with UnsecureString
                        // to build the credential; only the domain and user name are logged below.
                        var credentials = new NetworkCredential(settings.MailUsername,
                            settings.MailPassword.UnsecureString());
                        Log.Debug("Client is not authenticated. Attempting with credentials {Domain} {UserName}",
                            credentials.Domain,
                            credentials.UserName);
                        client.Authenticate(
                            MailKit.Security.SaslMechanism.Create("NTLM", credentials));
                    }

                    client.Send(message);
                    // Passing true sends QUIT to the server before the connection closes.
                    client.Disconnect(true);
					
                }
                catch (System.Exception ex)
                {
                    // Logs the host, port and user name, then rethrows with the original stack
                    // trace. The using block still disposes the client.
                    Log.Error(ex, $"Failed sending a message to {recipientAddress}. Host: {settings.MailHost} Port: {settings.MailPort} User:{settings.MailUsername}");
                    throw;
                }

            }
        }

        /// <summary>
        /// Re-queries the service and replaces the cached settings; sends that start afterwards use
        /// the new values.
        /// </summary>
        public void UpdateSettings()
        {
            var settings = _serverOptionsQueryService.GetConversationSettings(new GetConversationSettingsRequest()).ConversationSettings;
            _settings = settings;
        }

        /// <inheritdoc />
        public void SendTestMessage ( string host, int port, string username, byte[] password, bool ignoreTls, string recipient, string sender )
        {
            // Mirrors the saved settings shape so that SendMessage can use it as its temporary
            // override; ChatEnabled is forced to true.
            var testSettings = new ConversationSettingsDto
            {
                ChatEnabled = true,
                IgnoreTLS = ignoreTls,
                MailFromAddress = sender,
                MailHost = host,
                MailPort = port,
                MailUsername = username,
                MailPassword = password
            };

            SendMessage ( "Test Message Recipient", recipient, "Test Email", "Test email from the Expert Estimation Mail Service", testSettings );
        }
    }
}
