/*
 * Holds the older server-wide security settings (groups, users, logins, group privileges and an
 * enabled flag) under one fixed identity, and turns them into a ServerSecurityConfiguration. Both
 * constructors leave the group, user and login collections non-null, because the JSON constructor
 * puts empty ones in place of null. Migration copies the current users, groups and logins into
 * fresh collection objects, so the result does not share those collections with this instance. It
 * also carries over the enabled flag and the schema version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(LegacyServerSecurityConfigurationSurrogate))]
    public class LegacyServerSecurityConfiguration : IGetPersisted
    {
        internal static readonly Guid KnownId = Guid.Parse("154059D7-1404-4328-9185-2ADCCE158E0D");

        public LegacyServerSecurityConfiguration()
        {
            SecurityGroups = new SecurityGroups();
            SecurityUsers = new SecurityUsers();
            SecurityLogins = new SecurityLogins();
            GroupPrivileges = new Dictionary<Guid, ISet<Guid>>();
            SchemaVersion = 1;
        }

        [JsonConstructor]
        public LegacyServerSecurityConfiguration(bool isSecurityEnabled, SecurityGroups securityGroups,
            SecurityUsers securityUsers, SecurityLogins securityLogins,
            Dictionary<Guid, ISet<Guid>> groupPrivileges, int schemaVersion = 1)
        {
            IsSecurityEnabled = isSecurityEnabled;
            SecurityGroups = securityGroups ?? new SecurityGroups();
            SecurityUsers = securityUsers ?? new SecurityUsers();
            SecurityLogins = securityLogins ?? new SecurityLogins();
            GroupPrivileges = groupPrivileges;
            SchemaVersion = schemaVersion;
        }

        public int SchemaVersion { get; set; }

        /// <summary>
        /// Id ignores any stored value and always returns KnownId, so every instance reports the
        /// same identity.
        /// </summary>
        public Guid Id => KnownId;

        public SecurityGroups SecurityGroups { get; set; }

        public SecurityUsers SecurityUsers { get; set; }

        public SecurityLogins SecurityLogins { get; set; }

        public bool IsSecurityEnabled { get; set; }

        public IDictionary<Guid, ISet<Guid>> GroupPrivileges { get; set; }

        public ServerSecurityConfiguration MigrateLegacyConfiguration()
        {
            // ToArray takes a snapshot at this point, so later changes to these collections do not
            // reach the migrated configuration.
            var userIds = SecurityUsers.Users.ToArray();
            var groupIds = SecurityGroups.Groups.ToArray();
            var loginIds = SecurityLogins.Logins.ToArray();

            return new ServerSecurityConfiguration(IsSecurityEnabled, false, new SecurityGroups(groupIds),
                new SecurityUsers(userIds), new SecurityLogins(loginIds), SchemaVersion);
        }
    }
}
