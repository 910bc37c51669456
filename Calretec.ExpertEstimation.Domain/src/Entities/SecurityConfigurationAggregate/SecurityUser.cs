/*
 * A security user with a username, an administrator flag and an invitation code.
 * GenerateInvitationCode replaces the stored code with a new six-digit HOTP value and returns it.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(SecurityUserSurrogate))]
    public class SecurityUser : Entity, IGetPersisted
    {
        public SecurityUser() { }
        /// <summary>
        /// A new user gets a fresh id and an empty invitation code, and is not an administrator.
        /// </summary>
        public SecurityUser(string username) : this(Guid.NewGuid(), username, string.Empty, false) { }

        [JsonConstructor]
        public SecurityUser(Guid id, string username, string invitationCode, bool isAdministrator)
        {
            Id = id;
            Username = username;
            InvitationCode = invitationCode;
            IsAdministrator = isAdministrator;
        }

        public string Username { get; set; }

        public string InvitationCode { get; set; }

        public bool IsAdministrator { get; set; }

        public string GenerateInvitationCode()
        {
            // Uses the current local time's ticks as the HOTP counter together with the shared
            // secret. Each call overwrites the earlier code, so only the latest one is kept.
            InvitationCode = Hotp.GenerateOneTimePassword(Hotp.SharedSecret, DateTime.Now.Ticks, codeDigits: 6, truncationOffset: -1);
            return InvitationCode;
        }
    }
}
