/*
 * A mutable record that links a username and an authentication id of a given AuthenticationType to
 * a user id. SecurityLogins uses UserId to find the logins it removes. The parameterless
 * constructor leaves null strings and Guid.Empty.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(SecurityLoginSurrogate))]
    public class SecurityLogin : IGetPersisted
    {
        public SecurityLogin() { }

        [JsonConstructor]
        public SecurityLogin(string username, string authenticationId, AuthenticationType authType, Guid userId)
        {
            Username = username;
            AuthenticationId = authenticationId;
            AuthType = authType;
            UserId = userId;
        }

        public string Username { get; set; }

        public string AuthenticationId { get; set; }

        public AuthenticationType AuthType { get; set; }

        public Guid UserId { get; set; }
    }
}
