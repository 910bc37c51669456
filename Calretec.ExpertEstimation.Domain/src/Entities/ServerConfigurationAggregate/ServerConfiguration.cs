/*
 * Core of the server-wide configuration aggregate: its fixed identity and its two constructors,
 * with the properties and commands in the other part of the partial class. The default constructor
 * sets fresh defaults: new backup and archiving settings, the logging level currently set on the
 * shared log adjuster, empty mail settings, discovery off and API keys on. The JSON constructor
 * restores every value exactly as passed, including null for the nullable discovery port and API
 * key flag.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Serilog.Events;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(ServerConfigurationSurrogate))]
    public partial class ServerConfiguration : Aggregate, ISystemAggregate, IGetPersisted
    {
        internal static readonly Guid KnownId = Guid.Parse("4C018D19-5C62-47F4-83A1-A78625600B6C");

        public ServerConfiguration()
        {
            Id = KnownId;
            BackupConfiguration = new BackupConfiguration();
            ProjectArchivingConfiguration = new ProjectArchivingConfiguration();
            SchemaVersion = 1;
            LoggingLevel = CommonConstants.LogAdjuster.MinimumLevel;
            // A new random token is generated on each default construction, so fresh instances get
            // different ServerTokenId values.
            ServerTokenId = Guid.NewGuid();
            OfflineMessagingEnabled = false;
            MailUsername = string.Empty;
            MailHost = string.Empty;
            MailPort = 0;
            MailFromAddress = string.Empty;
            IgnoreTLS = false;
            // An empty array rather than null, so readers of MailPassword see a zero-length value
            // until UpdateConversationSettings sets one.
            MailPassword = Array.Empty<byte>();
            // ChatEnabled is not assigned here and so stays false.
            IsServerDiscoverable = false;
            ApiKeysEnabled = true;
        }

        [JsonConstructor]
        public ServerConfiguration(BackupConfiguration backupConfiguration,
            ProjectArchivingConfiguration projectArchivingConfiguration,
            LogEventLevel loggingLevel,
            Guid serverTokenId,
            bool chatEnabled,
            bool offlineMessagingEnabled,
            bool ignoreTls,
            string mailHost,
            string mailFromAddress,
            string mailUsername,
            byte[] mailPassword,
            int mailPort,
            bool isServerDiscoverable,
            string serverDiscoverableName,
            int? serverDiscoverablePort,
            bool? apiKeysEnabled,
            int schemaVersion = 1)
        {
            BackupConfiguration = backupConfiguration;
            ProjectArchivingConfiguration = projectArchivingConfiguration;
            LoggingLevel = loggingLevel;
            ServerTokenId = serverTokenId;
            ChatEnabled = chatEnabled;
            OfflineMessagingEnabled = offlineMessagingEnabled;
            IgnoreTLS = ignoreTls;
            MailHost = mailHost;
            MailFromAddress = mailFromAddress;
            MailUsername = mailUsername;
            MailPassword = mailPassword;
            MailPort = mailPort;
            IsServerDiscoverable = isServerDiscoverable;
            ServerDiscoverableName = serverDiscoverableName;
            ServerDiscoverablePort = serverDiscoverablePort;
            ApiKeysEnabled = apiKeysEnabled;
            SchemaVersion = schemaVersion;
        }
    }
}
