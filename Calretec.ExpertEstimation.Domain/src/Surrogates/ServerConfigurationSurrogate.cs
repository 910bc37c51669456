/*
 * Carries the server configuration through protobuf-net as nineteen tagged values: identity and
 * versions, logging level, chat and offline-messaging switches, mail settings, discovery settings,
 * the API-key switch, and nested backup and project-archiving surrogates. The entity-to-surrogate
 * operator copies every value into the full constructor. The reverse operator builds a
 * ServerConfiguration from every value except Id and Version, then sets those two through an
 * object initializer. Null converts to null in both directions.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using ProtoBuf;
using Serilog.Events;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Tags 1 to 19 are the stored identity of each value; the constructor's parameter order
    /// differs from tag order and has no effect on the wire format.
    /// </summary>
    [ProtoContract(SkipConstructor = false)]
    public class ServerConfigurationSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public BackupConfigurationSurrogate BackupConfiguration { get; }

        [ProtoMember(3)]
        public LogEventLevel LoggingLevel { get; }

        [ProtoMember(4)]
        public int Version { get; }

        [ProtoMember(5)]
        public int SchemaVersion { get; }

        [ProtoMember(6)]
        public Guid ServerTokenId { get; }

        [ProtoMember(7)]
        public bool ChatEnabled { get; }

        [ProtoMember(8)]
        public bool OfflineMessagingEnabled { get; private set; }

        [ProtoMember(9)]
        public string MailHost { get; private set; }

        [ProtoMember(10)]
        public int MailPort { get; private set; }

        [ProtoMember(11)]
        public bool IgnoreTLS { get; private set; }

        [ProtoMember(12)]
        public string MailUsername{ get; private set; }

        /// <summary>
        /// Initialised to an empty array, so a message without tag 13 leaves MailPassword empty
        /// rather than null. The full constructor overwrites it with whatever it is given,
        /// including null.
        /// </summary>
        [ProtoMember(13)]
        public byte[] MailPassword { get; private set; } = new byte[0];

        [ProtoMember(14)]
        public string MailFromAddress { get; private set; }

        [ProtoMember(15)]
        public ProjectArchivingConfigurationSurrogate ProjectArchivingConfiguration { get; private set; }

        [ProtoMember(16)]
        public bool IsServerDiscoverable { get; private set; }

        [ProtoMember(17)]
        public string ServerDiscoverableName { get; private set; }

        /// <summary>
        /// Nullable, so a message lacking tag 18 or 19 leaves the value null, keeping an unset
        /// value distinct from 0 or false.
        /// </summary>
        [ProtoMember(18)]
        public int? ServerDiscoverablePort { get; private set; }

        [ProtoMember(19)]
        public bool? ApiKeysEnabled { get; private set; }



        public ServerConfigurationSurrogate()
        {
        }

        /// <summary>
        /// schemaVersion defaults to 1 when a caller omits it; the entity operator always passes
        /// the entity's own SchemaVersion.
        /// </summary>
        public ServerConfigurationSurrogate(
            Guid id,
            BackupConfigurationSurrogate backupConfiguration,
            ProjectArchivingConfigurationSurrogate projectArchivingConfiguration,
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
            int version,
            bool isServerDiscoverable,
            string serverDiscoverableName,
            int? serverDiscoverablePort,
            bool? apiKeysEnabled,
            int schemaVersion = 1)
        {
            Id = id;
            BackupConfiguration = backupConfiguration;
            ProjectArchivingConfiguration = projectArchivingConfiguration;
            LoggingLevel = loggingLevel;
            ServerTokenId = serverTokenId;
            ChatEnabled = chatEnabled;
            Version = version;
            SchemaVersion = schemaVersion;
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
        }

        /// <summary>
        /// BackupConfiguration and ProjectArchivingConfiguration go from the entity into
        /// surrogate-typed parameters, so the nested values are converted on the way in. Arguments
        /// must follow the constructor's order: archiving comes right after backup, and version
        /// follows the mail port.
        /// </summary>
        public static implicit operator ServerConfigurationSurrogate(ServerConfiguration value)
        {
            return value == null 
                ? null 
                : new ServerConfigurationSurrogate(
                    value.Id,
                    value.BackupConfiguration,
                    value.ProjectArchivingConfiguration,
                    value.LoggingLevel, 
                    value.ServerTokenId,
                    value.ChatEnabled,
                    value.OfflineMessagingEnabled,
                    value.IgnoreTLS,
                    value.MailHost,
                    value.MailFromAddress,
                    value.MailUsername,
                    value.MailPassword,
                    value.MailPort,
                    value.Version,
                    value.IsServerDiscoverable,
                    value.ServerDiscoverableName,
                    value.ServerDiscoverablePort,
                    value.ApiKeysEnabled,
                    value.SchemaVersion);
        }

        /// <summary>
        /// A null ProjectArchivingConfiguration, such as one left by a message without tag 15, is
        /// replaced by a new default ProjectArchivingConfiguration; a null BackupConfiguration
        /// passes on unchanged. Id and Version are not constructor arguments. The initializer
        /// assigns them after the constructor body runs, so they override anything the constructor
        /// set.
        /// </summary>
        public static implicit operator ServerConfiguration(ServerConfigurationSurrogate value)
        {
            return value == null
                ? null
                : new ServerConfiguration(
                    value.BackupConfiguration,
                    value.ProjectArchivingConfiguration??new ProjectArchivingConfiguration(),
                    value.LoggingLevel,
                    value.ServerTokenId,
                    value.ChatEnabled,
                    value.OfflineMessagingEnabled,
                    value.IgnoreTLS,
                    value.MailHost,
                    value.MailFromAddress,
                    value.MailUsername,
                    value.MailPassword,
                    value.MailPort,
                    value.IsServerDiscoverable,
                    value.ServerDiscoverableName,
                    value.ServerDiscoverablePort,
                    value.ApiKeysEnabled,
                    value.SchemaVersion)
                {
                    Id = value.Id,
                    Version = value.Version
                };
        }
    }
}
