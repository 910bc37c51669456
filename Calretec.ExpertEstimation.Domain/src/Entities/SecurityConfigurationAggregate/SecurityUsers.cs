/*
 * Holds the list of security users. CreateUser enforces unique usernames, and RemoveUser removes a
 * user by id. Users supplied through the constructor are taken without a uniqueness check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(SecurityUsersSurrogate))]
    public class SecurityUsers : IGetPersisted
    {
        private readonly List<SecurityUser> _users = new List<SecurityUser>();
        public SecurityUsers() { }

        [JsonConstructor]
        public SecurityUsers(IEnumerable<SecurityUser> users)
        {
            if (users != null)
            {
                _users.AddRange(users);
            }
        }

        public IEnumerable<SecurityUser> Users => _users;

        public void CreateUser(string username)
        {
            // Usernames are compared ordinally and case-sensitively. CreateUser returns nothing,
            // so callers find the new user through Users.
            if (_users.Any(g => g.Username == username))
            {
                throw new ExpertEstimationException("Username must be unique");
            }
            var newUser = new SecurityUser(username);
            _users.Add(newUser);
        }

        public SecurityUser RemoveUser(Guid id)
        {
            // SingleOrDefault throws InvalidOperationException if two users share the id.
            var userToRemove = _users.SingleOrDefault(u => u.Id == id);
            var userExisted = userToRemove != null;
            if (userExisted)
            {
                _users.Remove(userToRemove);
            }
            // Returns null when no user had the id. Groups and logins are not touched here.
            return userToRemove;
        }
    }
}
