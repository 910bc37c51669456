/*
 * Converts the legacy server security configuration to and from a protobuf-net contract. The
 * security flag, groups, users, logins and schema version are passed through unchanged. The
 * group-privilege map is rebuilt in each direction, with each null privilege set replaced by an
 * empty HashSet.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class LegacyServerSecurityConfigurationSurrogate
    {
        /// <summary>
        /// Starts GroupPrivileges empty, so a message with no privilege entries gives an empty map
        /// rather than null.
        /// </summary>
        public LegacyServerSecurityConfigurationSurrogate()
        {
            this.GroupPrivileges = new Dictionary<Guid, HashSet<Guid>>();
        }

        public LegacyServerSecurityConfigurationSurrogate(bool isSecurityEnabled, SecurityGroups securityGroups, SecurityUsers securityUsers, SecurityLogins securityLogins, Dictionary<Guid, HashSet<Guid>> groupPrivileges, int schemaVersion)
        {
            IsSecurityEnabled = isSecurityEnabled;
            SecurityGroups = securityGroups;
            SecurityUsers = securityUsers;
            SecurityLogins = securityLogins;
            GroupPrivileges = groupPrivileges;
            SchemaVersion = schemaVersion;
        }

        /// <summary>
        /// These are stored as the domain objects themselves, with no surrogate conversion, so
        /// their types must be serializable by protobuf-net directly.
        /// </summary>
        [ProtoMember(1)]
        public bool IsSecurityEnabled { get; }
        [ProtoMember(2)]
        public SecurityGroups SecurityGroups { get; }
        [ProtoMember(3)]
        public SecurityUsers SecurityUsers { get; }
        [ProtoMember(4)]
        public SecurityLogins SecurityLogins { get; }
        /// <summary>
        /// Maps each key to the set of Guids granted under it. The domain side exposes the sets as
        /// ISet and this contract as HashSet, which the two operators convert between.
        /// </summary>
        [ProtoMember(5)]
        public Dictionary<Guid, HashSet<Guid>> GroupPrivileges { get; }
        [ProtoMember(6)]
        public int SchemaVersion { get; }

        /// <summary>
        /// The cast binds before ??, so each value is first cast to HashSet&lt;Guid&gt; and then
        /// null is swapped for an empty set. The cast needs every non-null value to actually be a
        /// HashSet&lt;Guid&gt; at run time; any other ISet implementation throws
        /// InvalidCastException.
        /// </summary>
        public static implicit operator LegacyServerSecurityConfigurationSurrogate(LegacyServerSecurityConfiguration value)
        {
            return value == null
                ? (LegacyServerSecurityConfigurationSurrogate) null
                : new LegacyServerSecurityConfigurationSurrogate(value.IsSecurityEnabled,
                    value.SecurityGroups, value.SecurityUsers, value.SecurityLogins,
                    value.GroupPrivileges.ToDictionaryWithCapacity(i => i.Key,
                        i => (HashSet<Guid>) i.Value ?? new HashSet<Guid>()), value.SchemaVersion);
        }

        /// <summary>
        /// The map is rebuilt with each HashSet viewed as ISet&lt;Guid&gt;, and null values again
        /// become empty sets. The domain configuration therefore never receives a null privilege
        /// set from this path.
        /// </summary>
        public static implicit operator LegacyServerSecurityConfiguration(LegacyServerSecurityConfigurationSurrogate value)
        {
            return value == null
                ? (LegacyServerSecurityConfiguration) null
                : new LegacyServerSecurityConfiguration(value.IsSecurityEnabled, value.SecurityGroups,
                    value.SecurityUsers, value.SecurityLogins,
                    value.GroupPrivileges.ToDictionaryWithCapacity(i => i.Key,
                        i => (ISet<Guid>) i.Value ?? new HashSet<Guid>()), value.SchemaVersion);
        }
    }
}
