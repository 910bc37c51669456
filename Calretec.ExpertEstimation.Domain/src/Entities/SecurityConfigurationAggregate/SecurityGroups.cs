/*
 * Holds the collection of security groups and enforces unique names when a group is created. It
 * finds groups by id, by API key or by member, removes a group and raises
 * SecurityGroupRemovedFact, and removes one user from every group that contains them. Groups
 * supplied through the constructor are accepted without any uniqueness check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(SecurityGroupsSurrogate))]
    public class SecurityGroups : IGetPersisted
    {
        private readonly List<SecurityGroup> _groups = new List<SecurityGroup>();
        public SecurityGroups() { }

        [JsonConstructor]
        public SecurityGroups(IEnumerable<SecurityGroup> groups)
        {
            if (groups != null)
            {
                _groups.AddRange(groups);
            }
        }

        public IEnumerable<SecurityGroup> Groups => _groups;

        public SecurityGroup CreateGroup(string name, string apiKey)
        {
            // Compares names with ordinal, case-sensitive string equality, so "Admins" and
            // "admins" can both exist.
            bool noDuplicateName = _groups.All(g => g.GroupName != name);
            if (!noDuplicateName)
            {
                throw new ExpertEstimationException("Group name must be unique");
            }
            var newGroup = new SecurityGroup(name, apiKey);
            _groups.Add(newGroup);
            return newGroup;
        }

        public SecurityGroup GetGroupByApiKey(string apiKey)
        {
            // Groups with a null ApiKey never match, and a null argument matches nothing. When
            // several groups share a key, the first one wins.
            return Groups.FirstOrDefault(g => g.ApiKey?.Equals(apiKey) ?? false);
        }

        public SecurityGroup RemoveGroup(Guid id)
        {
            // SingleOrDefault throws InvalidOperationException if two groups share the id.
            var groupToRemove = _groups.SingleOrDefault(g => g.Id == id);
            var groupExisted = groupToRemove != null;
            if (groupExisted)
            {
                _groups.Remove(groupToRemove);
            }

            // Raises the fact even when no group had this id; in that case the method returns
            // null.
            DomainFacts.Raise(new SecurityGroupRemovedFact(id));

            return groupToRemove;
        }

        public SecurityGroup[] RemoveUserFromGroups(Guid userId)
        {
            // Returns exactly the groups that contained the user before removal; the array is
            // empty when there were none.
            SecurityGroup[] userGroups = _groups.Where(g => g.Users.Contains(userId)).ToArray();
            foreach (SecurityGroup group in userGroups)
            {
                group.RemoveUser(userId);
            }

            return userGroups;
        }

        public SecurityGroup UpdateGroupApiKey(Guid id, string newApiKey)
        {
            SecurityGroup updatedGroup = _groups.SingleOrDefault(g => g.Id == id);
            if (updatedGroup == null)
            {
                // An unknown id throws instead of returning null, unlike RemoveGroup.
                throw new ExpertEstimationException($"Group with ID {id} does not exist");
            }

            updatedGroup.ApiKey = newApiKey;
            return updatedGroup;
        }

        public Guid[] GetGroupIdsForUserId(Guid userId)
        {
            var groupIds = Groups.Where(g => g.Users.Contains(userId))
                                 .Select(g => g.Id)
                                 .ToArray();
            return groupIds;
        }


    }
}
