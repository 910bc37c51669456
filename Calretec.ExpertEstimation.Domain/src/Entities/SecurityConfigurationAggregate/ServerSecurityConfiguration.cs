/*
 * A server-wide security aggregate that always carries the fixed KnownId and owns the group, user
 * and login managers together with two flags. Methods that change membership or remove users work
 * across those managers and raise domain facts. The constructors replace any missing manager with
 * an empty one, so the manager properties are never null after construction.
 */
#region Usings

using System;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

#endregion

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(ServerSecurityConfigurationSurrogate))]
    public class ServerSecurityConfiguration :
        Aggregate, IServerSecurityConfiguration, ISystemAggregate
    {

        /// <summary>
        /// Both constructors assign this id, so every instance, whether new or deserialized, has
        /// the same id.
        /// </summary>
        internal static readonly Guid KnownId = new Guid("154059D7-1404-4328-9185-2ADCCE158E0D");

        public ServerSecurityConfiguration()
        {
            Id = KnownId;
            GroupsManager = new SecurityGroups();
            UsersManager = new SecurityUsers();
            LoginsManager = new SecurityLogins();
            // A new configuration starts at schema version 1, which is also the JSON constructor's
            // default.
            SchemaVersion = 1;
        }

        [JsonConstructor]
        public ServerSecurityConfiguration(bool isSecurityEnabled,
                                           bool inheritPrivilegesWhenCopyingProjects,
                                           SecurityGroups groupsManager,
                                           SecurityUsers usersManager,
                                           SecurityLogins loginsManager,
                                           int schemaVersion = 1)
        {
            Id = KnownId;
            IsSecurityEnabled = isSecurityEnabled;
            InheritPrivilegesWhenCopyingProjects = inheritPrivilegesWhenCopyingProjects;
            GroupsManager = groupsManager ?? new SecurityGroups();
            UsersManager = usersManager ?? new SecurityUsers();
            LoginsManager = loginsManager ?? new SecurityLogins();
            SchemaVersion = schemaVersion;
        }

        public int SchemaVersion { get; set; }

        public SecurityGroups GroupsManager { get; private set; }

        public SecurityUsers UsersManager { get; private set; }

        public SecurityLogins LoginsManager { get; private set; }

        public bool IsSecurityEnabled { get; private set; }

        public bool InheritPrivilegesWhenCopyingProjects { get; private set; }

        #region Implementation of IServerSecurityConfiguration

        /// <summary>
        /// Does nothing and raises no fact when the state is already the requested one.
        /// </summary>
        public void SetServerSecurity(bool enableSecurity)
        {
            if (enableSecurity == IsSecurityEnabled)
            {
                return;
            }
            IsSecurityEnabled = enableSecurity;
            DomainFacts.Raise(new ServerSecurityStateChanged(IsSecurityEnabled));
        }

        /// <summary>
        /// Sets the user's membership to exactly the listed groups: it adds the user to each listed
        /// group and removes them from every other group. Listed ids that match no group are
        /// ignored here but still appear in the raised fact.
        /// </summary>
        public Guid[] AddUserIdToGroups(Guid userId, Guid[] groups)
        {
            Guard.AgainstDefaultValue(() => userId);
            if (groups == null)
            {
                throw new ArgumentNullException(nameof(groups));
            }

            // Records the groups the user belonged to before the change; this is the return value.
            // For example, a user in {A, B} called with [B, C] ends up in {B, C}, and the method
            // returns [A, B].
            Guid[] addedUsersToGroup = GroupsManager.Groups
                                                    .Where(g => g.Users.Contains(userId))
                                                    .Select(g => g.Id)
                                                    .ToArray();

            GroupsManager.Groups
                         .Where(g => groups.Contains(g.Id))
                         .ForEach(g => g.AddUser(userId));

            GroupsManager.Groups
                         .Where(g => !groups.Contains(g.Id))
                         .ForEach(g => g.RemoveUser(userId));

            DomainFacts.Raise(new UserGroupsChanged(userId, groups));

            return addedUsersToGroup;
        }

        public Guid[] AddUsersToGroupId(Guid groupId, Guid[] users)
        {
            Guard.AgainstDefaultValue(() => groupId);
            if (users == null)
            {
                throw new ArgumentNullException(nameof(users));
            }

            var group = GroupsManager.Groups.FirstOrDefault(g => g.Id == groupId);
            // An unknown group throws before any change is made or any fact is raised.
            if (group == null)
            {
                throw new ExpertEstimation.Exceptions.ExpertEstimationException($"The group {groupId} was not found");
            }

            // Replaces the group's whole member list with the given users, keeping any duplicates,
            // and returns the previous members.
            var oldUsers = group.SetUsers(users);

            DomainFacts.Raise(new GroupUsersChanged(groupId, users));

            return oldUsers.ToArray();
        }

        public bool RemoveUser(Guid userId)
        {
            var user = UsersManager.RemoveUser(userId);

            // Clears the user's group memberships and logins whether or not the user record
            // existed.
            bool hasRemovedGroups = RemoveUserFromGroups(userId);
            bool hasRemovedLogins = RemoveUsersLogins(userId);

            // Raised every time, even for an id that matched no user.
            DomainFacts.Raise(new UserIsDeleted(userId));

            // True only when both at least one group membership and at least one login were
            // removed. A user with logins but no groups gives false.
            return hasRemovedGroups && hasRemovedLogins;
        }

        private bool RemoveUserFromGroups(Guid userId)
        {
            SecurityGroup[] groups = GroupsManager.RemoveUserFromGroups(userId);
            return !groups.IsNullOrEmpty();
        }

        private bool RemoveUsersLogins(Guid userId)
        {
            SecurityLogin[] logins = LoginsManager.RemoveLogins(userId);
            return !logins.IsNullOrEmpty();
        }

        #endregion

        /// <summary>
        /// An unknown user gets an empty string. For a known user, every call generates and stores
        /// a new code, replacing the previous one.
        /// </summary>
        public string GetInvitationCodeForUserId(Guid userId)
        {
            var user = UsersManager.Users.FirstOrDefault(u => u.Id == userId);
            if (user == null)
            {
                return string.Empty;
            }
            return user.GenerateInvitationCode();
        }

        /// <summary>
        /// Set unconditionally, and no domain fact is raised, unlike SetServerSecurity.
        /// </summary>
        public void UpdateInheritPrivilegesWhenCopyingProjects(bool inherit)
        {
            InheritPrivilegesWhenCopyingProjects = inherit;
        }
    }
}
