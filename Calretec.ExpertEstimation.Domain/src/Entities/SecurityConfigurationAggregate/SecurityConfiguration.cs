/*
 * Maps each group id to a set of privilege ids and lets callers read, replace or clear those sets.
 * The JSON constructor keeps only privilege ids that appear as keys of Privilege.PrivilegeTypes.
 * The read methods return new HashSet copies. SetGroupPrivileges is the only member here that
 * raises a domain fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    public abstract class SecurityConfiguration : Aggregate, ISecurityConfiguration
    {
        protected SecurityConfiguration()
        {
            GroupPrivileges = new Dictionary<Guid, ISet<Guid>>();
        }

        /// <summary>
        /// Assigns the id and starts with no groups.
        /// </summary>
        protected SecurityConfiguration(Guid id)
        {
            Id = id;
            GroupPrivileges = new Dictionary<Guid, ISet<Guid>>();
        }

        [JsonConstructor]
        protected SecurityConfiguration(Guid id, IDictionary<Guid, ISet<Guid>> groupPrivileges)
        {
            Id = id;
            GroupPrivileges = groupPrivileges ?? new Dictionary<Guid, ISet<Guid>>();

            // Filters each deserialized set in place with IntersectWith, which changes the
            // passed-in sets themselves. For example, a group stored with {p1, unknownId} keeps
            // only {p1}, provided p1 is a key of PrivilegeTypes.
            var allowedPrivileges = Privilege.PrivilegeTypes.Keys;
            foreach (var groupPriv in GroupPrivileges)
            {
                groupPriv.Value.IntersectWith(allowedPrivileges);
            }
        }

        public IDictionary<Guid, ISet<Guid>> GroupPrivileges { get; protected set; }

        public HashSet<Guid> GetGroupPrivileges(Guid groupId)
        {
            Guard.AgainstDefaultValue(() => groupId);

            // An unknown group yields an empty set rather than an error.
            var privileges = GroupPrivileges.TryGetValue(groupId, out ISet<Guid> privs)
                                 ? (IEnumerable<Guid>)privs
                                 : Enumerable.Empty<Guid>();

            return new HashSet<Guid>(privileges);
        }

        public HashSet<Guid> GetGroupPrivileges(Guid[] groupIds)
        {
            if (groupIds == null)
            {
                throw new ArgumentNullException(nameof(groupIds));
            }

            // Unions the privileges of every listed group. Ids with no entry add nothing, and an
            // empty array gives an empty set. For example, A = {p1, p2} and B = {p2, p3} give {p1,
            // p2, p3}.
            var privileges = new HashSet<Guid>();
            foreach (var groupId in groupIds)
            {
                if (GroupPrivileges.TryGetValue(groupId, out ISet<Guid> privs))
                {
                    privileges.UnionWith(privs);
                }
            }

            return privileges;
        }

        public ISet<Guid> SetGroupPrivileges(Guid groupId, Guid[] privilegeIds)
        {
            Guard.AgainstDefaultValue(() => groupId);
            if (privilegeIds == null)
            {
                throw new ArgumentNullException(nameof(privilegeIds));
            }

            // Captures the current set before replacing it so the previous privileges can be
            // returned. An unknown group returns an empty set.
            var privileges = GroupPrivileges.TryGetValue(groupId, out ISet<Guid> privs)
                                 ? (IEnumerable<Guid>)privs
                                 : Enumerable.Empty<Guid>();

            // Replaces the whole set rather than merging. Duplicate ids collapse, and an empty
            // array leaves the group with no privileges.
            GroupPrivileges.AddOrUpdate(groupId, new HashSet<Guid>(privilegeIds));

            DomainFacts.Raise(new GroupPrivilegesChanged(groupId, privilegeIds));

            return new HashSet<Guid>(privileges);
        }

        public bool ClearPrivileges()
        {
            // Empties every non-empty set but keeps the group keys. Returns true only when at
            // least one group had privileges before the call.
            var groupsWithPrivileges = GroupPrivileges.Where(g => g.Value.Any()).ToArray();
            foreach (var groupWithPrivileges in groupsWithPrivileges)
            {
                groupWithPrivileges.Value.Clear();
            }

            return groupsWithPrivileges.Any();
        }

        /// <summary>
        /// Removes the group entries themselves. Returns true if any group existed, even one that
        /// had an empty set.
        /// </summary>
        public virtual bool ClearGroupsAndPrivileges()
        {
            var hadPrivileges = GroupPrivileges.Any();

            GroupPrivileges.Clear();

            return hadPrivileges;
        }
    }
}
