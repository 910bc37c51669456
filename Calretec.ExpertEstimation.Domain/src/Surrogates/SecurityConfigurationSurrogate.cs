/*
 * Maps the security aggregate's entities to protobuf-net contracts and back. It covers groups,
 * logins and users, with list wrappers for the logins and the users. Each surrogate has a
 * parameterless constructor, which protobuf-net runs because SkipConstructor is false, and a full
 * constructor that the conversions use. Two implicit operators per type turn an entity into a
 * surrogate and a surrogate into an entity. Both directions return null for null input, and the
 * list wrappers convert one element at a time through the element operators, keeping the original
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Stored data is matched by ProtoMember tag, not by declaration order. ApiKey is tag 4 even
    /// though it is declared before Users at tag 3, so renumbering a tag detaches that property
    /// from data already written.
    /// </summary>
    [ProtoContract(SkipConstructor = false)]
    public class SecurityGroupSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string GroupName { get; }
        [ProtoMember(4)]
        public string ApiKey { get; }
        [ProtoMember(3)]
        public List<Guid> Users { get; }

        /// <summary>
        /// Runs during deserialization, so Users starts as an empty list rather than null when a
        /// message carries no user ids.
        /// </summary>
        public SecurityGroupSurrogate()
        {
            Users= new List<Guid>();
        }

        public SecurityGroupSurrogate(
            Guid id, 
            string groupName, 
            List<Guid> users,
            string apiKey)
        {
            Id = id;
            GroupName = groupName;
            Users = users;
            ApiKey = apiKey;
        }

        /// <summary>
        /// The cast to List&lt;Guid&gt; succeeds only when the entity's Users is a List&lt;Guid&gt;
        /// at run time; otherwise it throws InvalidCastException. A reference cast copies nothing,
        /// so the surrogate holds the same list instance as the entity.
        /// </summary>
        public static implicit operator SecurityGroupSurrogate(SecurityGroup value)
        {
            return value == null 
                ? null 
                : new SecurityGroupSurrogate(value.Id, value.GroupName, (List<Guid>)value.Users, value.ApiKey);
        }

        /// <summary>
        /// Passes the surrogate's Users list straight to the SecurityGroup constructor, with ApiKey
        /// last to match that constructor's argument order.
        /// </summary>
        public static implicit operator SecurityGroup(SecurityGroupSurrogate value)
        {

            return value == null
                ? null
                : new SecurityGroup(value.Id, value.GroupName, value.Users, value.ApiKey);
        }

    }

    [ProtoContract(SkipConstructor = false)]
    public class SecurityLoginsSurrogate
    {
        [ProtoMember(1)]
        public List<SecurityLoginSurrogate> Logins { get; }

        /// <summary>
        /// Supplies an empty Logins list during deserialization, so a message with no logins
        /// converts to an empty SecurityLogins and the Select below never sees null.
        /// </summary>
        public SecurityLoginsSurrogate()
        {
            Logins = new List<SecurityLoginSurrogate>();
        }

        public SecurityLoginsSurrogate(List<SecurityLoginSurrogate> logins)
        {
            Logins = logins;
        }

        /// <summary>
        /// Each login goes through SecurityLoginSurrogate's operator, and Select keeps order, so
        /// three logins yield a three-item list in the same sequence. The entity's Logins must be
        /// non-null, because Select throws ArgumentNullException on a null source.
        /// </summary>
        public static implicit operator SecurityLoginsSurrogate(SecurityLogins value)
        {
            return value == null 
                ? null 
                : new SecurityLoginsSurrogate(value.Logins.Select(i => (SecurityLoginSurrogate)i).ToList());
        }

        public static implicit operator SecurityLogins(SecurityLoginsSurrogate value)
        {

            return value == null
                ? null
                : new SecurityLogins(value.Logins.Select(i => (SecurityLogin)i).ToList());
        }

    }

    [ProtoContract(SkipConstructor = false)]
    public class SecurityLoginSurrogate
    {
        [ProtoMember(1)]
        public string Username { get; }
        [ProtoMember(2)]
        public string AuthenticationId { get; }
        /// <summary>
        /// AuthType is an enum and is stored as its numeric value, so renumbering
        /// AuthenticationType members changes what stored logins read back as.
        /// </summary>
        [ProtoMember(3)]
        public AuthenticationType AuthType { get; }
        [ProtoMember(4)]
        public Guid UserId { get; }

        public SecurityLoginSurrogate()
        {
            
        }

        public SecurityLoginSurrogate(
            string username, 
            string authenticationId,
            AuthenticationType authType, 
            Guid userId)
        {
            Username = username;
            AuthenticationId = authenticationId;
            AuthType = authType;
            UserId = userId;
        }

        public static implicit operator SecurityLoginSurrogate(SecurityLogin value)
        {
            return value == null 
                ? null 
                : new SecurityLoginSurrogate(value.Username, value.AuthenticationId, value.AuthType,value.UserId);
        }

        public static implicit operator SecurityLogin(SecurityLoginSurrogate value)
        {

            return value == null
                ? null
                : new SecurityLogin(value.Username, value.AuthenticationId, value.AuthType, value.UserId);
        }
    }

    [ProtoContract(SkipConstructor = false)]
    public class SecurityUsersSurrogate
    {
        [ProtoMember(1)]
        public List<SecurityUserSurrogate> Users { get; }

        public SecurityUsersSurrogate()
        {
            Users = new List<SecurityUserSurrogate>();
        }

        public SecurityUsersSurrogate(List<SecurityUserSurrogate> users)
        {
            Users = users;
        }

        /// <summary>
        /// Works like the logins wrapper: each SecurityUser converts through
        /// SecurityUserSurrogate's operator in order, and a null Users collection on the entity
        /// makes Select throw.
        /// </summary>
        public static implicit operator SecurityUsersSurrogate(SecurityUsers value)
        {
            return value == null 
                ? null 
                : new SecurityUsersSurrogate(value.Users.Select(i => (SecurityUserSurrogate)i).ToList());
        }

        /// <summary>
        /// Builds a new list of SecurityUser entities, so the returned SecurityUsers does not share
        /// its list with the surrogate.
        /// </summary>
        public static implicit operator SecurityUsers(SecurityUsersSurrogate value)
        {

            return value == null
                ? null
                : new SecurityUsers(value.Users.Select(i => (SecurityUser)i).ToList());
        }

    }

    [ProtoContract(SkipConstructor = false)]
    public class SecurityUserSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string Username { get; }
        [ProtoMember(3)]
        public string InvitationCode { get; }
        [ProtoMember(4)]
        public bool IsAdministrator { get; }

        public SecurityUserSurrogate()
        {
            
        }

        public SecurityUserSurrogate(
            Guid id,
            string username, 
            string invitationCode,
            bool isAdministrator)
        {
            Id = id;
            Username = username;
            InvitationCode = invitationCode;
            IsAdministrator = isAdministrator;
        }

        public static implicit operator SecurityUserSurrogate(SecurityUser value)
        {
            return value == null 
                ? null 
                : new SecurityUserSurrogate(value.Id, value.Username,value.InvitationCode, value.IsAdministrator);
        }

        public static implicit operator SecurityUser(SecurityUserSurrogate value)
        {

            return value == null
                ? null
                : new SecurityUser(value.Id, value.Username, value.InvitationCode,value.IsAdministrator);
        }

    }
}
