using Calretec.ExpertEstimation.WebServices.Messages.Security.NestedCollectionDtos;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Security
{
    /// <summary>
    /// Message to trigger when the Server needs to broadcast a message to a specific connected User.
    /// The message is sent to all Users that contains the UserId.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class UserPrivilegesChangedMessage : SecurityUserMessage
    {
        /// <summary>
        /// Serializer-only constructor; the user id comes from the stream.
        /// </summary>
        private UserPrivilegesChangedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// One entry per node; the security flag is sent alongside so the client can tell whether
        /// the privileges apply.
        /// </summary>
        public UserPrivilegesChangedMessage(Guid userId, UserPrivilegesDto[] userPrivilegesForNodeId, bool isSecurityEnabled) : base(userId)
        {
            // Not null-checked, so null replaces the empty-array default.
            UserPrivilegesForNodeId = userPrivilegesForNodeId;
            IsSecurityEnabled = isSecurityEnabled;
        }

        /// <summary>
        /// Contains the UserPrivilegesDto with an array of nested UserPrivilege for a specific node.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public UserPrivilegesDto[] UserPrivilegesForNodeId { get; private set; } = Array.Empty<UserPrivilegesDto>();

        /// <summary>
        /// Contains the flag if the <c>SecurityOptions.IsSecurityEnabled</c> is true.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public bool IsSecurityEnabled { get; private set; }
    }
}
