/*
 * Maps a server security configuration between its domain entity and a protobuf-net contract, in
 * both directions, through two implicit conversion operators, with null converting to null either
 * way. The groups, users and logins parts are converted by explicit casts to their own surrogate
 * or domain types, so the nested parts change form along with the parent.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class ServerSecurityConfigurationSurrogate
	{
		[ProtoMember(1)]
		public Guid Id { get; }

		[ProtoMember(2)]
		public bool IsSecurityEnabled { get; }

		[ProtoMember(3)]
		public SecurityGroupsSurrogate GroupsManager { get; }

		[ProtoMember(4)]
		public SecurityUsersSurrogate UsersManager { get; }

		[ProtoMember(5)]
		public SecurityLoginsSurrogate LoginsManager { get; }

		/// <summary>
		/// Tag 8 sits among lower tags here, but protobuf-net matches members by tag number, not by
		/// declaration order, so the tags must stay as they are for stored data to read back.
		/// </summary>
		[ProtoMember(8)]
		public bool InheritPrivilegesWhenCopyingProjects { get; }

		[ProtoMember(6)]
		public int Version { get; }

		[ProtoMember(7)]
		public int SchemaVersion { get; }


		public ServerSecurityConfigurationSurrogate() { }

		public ServerSecurityConfigurationSurrogate(
			Guid id,
			bool isSecurityEnabled,
			bool inheritPrivilegesWhenCopyingProjects,
			SecurityGroupsSurrogate groupsManager,
			SecurityUsersSurrogate usersManager,
			SecurityLoginsSurrogate loginsManager,
			int version,
			int schemaVersion)
		{
			Id = id;
			IsSecurityEnabled = isSecurityEnabled;
			InheritPrivilegesWhenCopyingProjects = inheritPrivilegesWhenCopyingProjects;
			GroupsManager = groupsManager;
			UsersManager = usersManager;
			LoginsManager = loginsManager;
			Version = version;
			SchemaVersion = schemaVersion;
		}


		public static implicit operator ServerSecurityConfigurationSurrogate(ServerSecurityConfiguration value)
		{
			return value == null
				? null
				:
				new ServerSecurityConfigurationSurrogate(
					value.Id,
					value.IsSecurityEnabled,
					value.InheritPrivilegesWhenCopyingProjects,
					(SecurityGroupsSurrogate)value.GroupsManager,
					(SecurityUsersSurrogate)value.UsersManager,
					(SecurityLoginsSurrogate)value.LoginsManager,
					value.Version,
					value.SchemaVersion);
		}


		public static implicit operator ServerSecurityConfiguration(ServerSecurityConfigurationSurrogate value)
		{
			// The domain constructor takes no id or version, so the object initializer sets Id and
			// Version after construction. Without it they would keep whatever the constructor
			// leaves.
			return value == null ? null : new ServerSecurityConfiguration(
					value.IsSecurityEnabled,
					value.InheritPrivilegesWhenCopyingProjects,
					(SecurityGroups)value.GroupsManager,
					(SecurityUsers)value.UsersManager,
					(SecurityLogins)value.LoginsManager,
					value.SchemaVersion)
			{
				Id = value.Id,
				Version = value.Version
			};
		}
	}
}
