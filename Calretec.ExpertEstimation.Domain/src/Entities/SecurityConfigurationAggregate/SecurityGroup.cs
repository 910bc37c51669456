/*
 * A named security group that holds an API key and a list of member user ids. AddUser skips ids
 * that are already members. The constructor and SetUsers take lists as given, without removing
 * duplicates. SetUsers replaces all members and returns the previous ones.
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
    [ProtoContract(Surrogate = typeof(SecurityGroupSurrogate))]
    public class SecurityGroup : Entity, IGetPersisted
    {
        private readonly List<Guid> _users = new List<Guid>();
        public SecurityGroup() { }
        /// <summary>
        /// Creates the group with a fresh id and no users.
        /// </summary>
        public SecurityGroup(string groupName, string apiKey) : this(Guid.NewGuid(), groupName, null, apiKey) { }

        [JsonConstructor]
        public SecurityGroup(Guid id, string groupName, IEnumerable<Guid> users, string apiKey)
        {
            Id = id;
            GroupName = groupName;
            ApiKey = apiKey;

            // A null user list gives an empty group.
            if (users != null)
            {
                _users.AddRange(users);
            }
        }

        public string GroupName { get; set; }

        public string ApiKey { get; set; }

        /// <summary>
        /// Exposes the internal list rather than a copy, so it reflects later changes.
        /// </summary>
        public IEnumerable<Guid> Users => _users;

        public void RemoveUser(Guid user)
        {
            if (_users.All(name => name != user))
            {
                return;
            }

            // Removes every occurrence of the user, which covers duplicates that came in through
            // the constructor or SetUsers.
            _users.RemoveAll(name => name == user);
        }

        public void AddUser(Guid user)
        {
            bool userAlreadyAdded = _users.Any(name => name == user);
            if (userAlreadyAdded)
            {
                return;
            }

            _users.Add(user);
        }

        public IEnumerable<Guid> SetUsers(IEnumerable<Guid> users)
        {
            // Takes the snapshot before clearing, so the returned array still holds the former
            // members.
            var oldUsers = _users.ToArray();
            _users.Clear();
            _users.AddRange(users);
            return oldUsers;
        }
    }
}
