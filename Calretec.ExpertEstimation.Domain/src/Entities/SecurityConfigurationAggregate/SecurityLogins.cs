/*
 * Holds the list of logins. CreateLogin appends without checking for duplicates, so one user id
 * can have several logins, including identical ones. RemoveLogins drops every login of a user id
 * and returns the removed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(SecurityLoginsSurrogate))]
    public class SecurityLogins : IGetPersisted
    {
        private readonly List<SecurityLogin> _logins = new List<SecurityLogin>();
        public SecurityLogins() { }

        [JsonConstructor]
        public SecurityLogins(IEnumerable<SecurityLogin> logins)
        {
            if (logins != null)
            {
                _logins.AddRange(logins);
            }
        }

        public IEnumerable<SecurityLogin> Logins => _logins;

        public SecurityLogin CreateLogin(string username, string authenticationId, AuthenticationType authType, Guid userId)
        {
            var newLogin = new SecurityLogin(username, authenticationId, authType, userId);
            _logins.Add(newLogin);
            return newLogin;
        }

        public SecurityLogin[] RemoveLogins(Guid userId)
        {
            // Materialises the matches first so that removing from _logins does not change the
            // list while it is being enumerated, which would throw.
            SecurityLogin[] logins = _logins.Where(l => l.UserId == userId).ToArray();
            foreach (SecurityLogin login in logins)
            {
                _logins.Remove(login);
            }

            // Returns an empty array when the user had no logins.
            return logins;
        }
   
    }
}
