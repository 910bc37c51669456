/*
 * Properties and commands of the server configuration aggregate. The properties have private
 * setters, so outside code changes them only through these methods. Commands that other parts of
 * the server must react to raise domain facts: chat toggling, mail settings and discovery settings
 * each have one.
 */
using System;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Facts.ServerOptions;
using Calretec.ExpertEstimation.Dtos.ServerOptions;
using Serilog.Events;

namespace Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate
{
    public partial class ServerConfiguration
    {
        public int SchemaVersion { get; set; }

        public bool ChatEnabled { get; private set; }

        public bool OfflineMessagingEnabled { get; private set; }

        public string MailHost { get; private set; }

        public int MailPort { get; private set; }

        public bool IgnoreTLS { get; private set; }

        public string MailUsername { get; private set; }

        public byte[] MailPassword { get; private set; }

        public string MailFromAddress { get; private set; }

        public BackupConfiguration BackupConfiguration { get; private set; }

        public ProjectArchivingConfiguration ProjectArchivingConfiguration { get; private set; }
        
        public LogEventLevel LoggingLevel { get; private set; }

        public Guid ServerTokenId { get; private set; }

        public bool IsServerDiscoverable { get; private set; }

        public string ServerDiscoverableName { get; private set; }

        public int? ServerDiscoverablePort { get; private set; }

        public bool? ApiKeysEnabled { get; private set; }

        public void SetLoggingLevel(LogEventLevel level)
        {
            LoggingLevel = level;

            // Also writes the level to the shared log adjuster, so the new minimum applies to
            // logging at once and a later default construction starts from it.
            CommonConstants.LogAdjuster.MinimumLevel = level;
        }

        public void UpdateApiKeysEnabled(bool? apiKeysEnabled)
        {
            // A null argument is stored as false, so after this call ApiKeysEnabled is not null.
            ApiKeysEnabled = apiKeysEnabled.GetValueOrDefault();
        }

        public void UpdateConversationSettings(ConversationSettingsDto dto)
        {
            // ChatEnabledChanged is raised only when the flag actually flips.
            // ServerMailSettingsChanged below is raised on every call, even if no mail value
            // differs.
            if (ChatEnabled != dto.ChatEnabled)
            {
                ChatEnabled = dto.ChatEnabled;

                DomainFacts.Raise(new ChatEnabledChanged());
            }

            OfflineMessagingEnabled = dto.OfflineMessagingEnabled;

            MailHost = dto.MailHost;
            MailPort = dto.MailPort;
            MailFromAddress = dto.MailFromAddress;
            MailUsername = dto.MailUsername;
            MailPassword = dto.MailPassword;
            IgnoreTLS = dto.IgnoreTLS;

            DomainFacts.Raise(new ServerMailSettingsChanged());
        }

        public void UpdateServerDiscoverable(bool isServerDiscoverable, string serverDiscoverableName, int? serverDiscoverablePort)
        {
            // The name is compared case-insensitively under the current culture, so changing only
            // its casing, e.g. Server to SERVER, keeps the old name and raises no fact. Two null
            // names also count as equal.
            if (this.IsServerDiscoverable == isServerDiscoverable
                && string.Equals(this.ServerDiscoverableName, serverDiscoverableName, StringComparison.CurrentCultureIgnoreCase)
                && this.ServerDiscoverablePort == serverDiscoverablePort)
            {
                return;
            }

            this.IsServerDiscoverable = isServerDiscoverable;
            this.ServerDiscoverableName = serverDiscoverableName;
            this.ServerDiscoverablePort = serverDiscoverablePort;

            DomainFacts.Raise(new IsServerDiscoverableChanged(this.IsServerDiscoverable, this.ServerDiscoverableName, this.ServerDiscoverablePort));
        }
    }
}
