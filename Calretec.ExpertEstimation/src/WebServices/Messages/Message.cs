/*
 * Defines the root of the message hierarchy and a nested root for per-user security messages. The
 * ProtoInclude list on Message gives each subtype its own field number, so protobuf-net can write
 * a value typed as Message and read back the concrete type. ProjectScopedMessage is one such
 * entry, and it in turn carries the project-bound messages. ClientId and IsCritical sit on the
 * root, so every subtype inherits their routing and persistence meaning. For example,
 * CalculationStatusChangedMessage sets IsCritical to true in its constructor.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Conversation;
using Calretec.ExpertEstimation.WebServices.Messages.ReportConfigurations;
using Calretec.ExpertEstimation.WebServices.Messages.Security;
using Calretec.ExpertEstimation.WebServices.Messages.ServerBroadcast;
using Calretec.ExpertEstimation.WebServices.Messages.ServerPolicies;
using Calretec.ExpertEstimation.WebServices.Messages.UserManagement;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{

    #region Using Statements

    #endregion

    // The ProtoInclude numbers and the ProtoMember tags share one field-number space on this type.
    // Changing or reusing any of them breaks wire compatibility with peers that use the current
    // numbers.
    [DataContract]
    [ProtoContract]
    [ProtoInclude(10010, typeof(ChatEnabledChangedMessage))]
    [ProtoInclude(20010, typeof(ConnectedUsersUpdatedMessage))]
    [ProtoInclude(30010, typeof(ConversationMessageSentMessage))]
    [ProtoInclude(40010, typeof(PingMessage))]
    [ProtoInclude(50010, typeof(ProjectScopedMessage))]
    [ProtoInclude(60010, typeof(UserClosedProjectMessage))]
    [ProtoInclude(70010, typeof(ConnectedUserDetailsChangedMessage))]
    [ProtoInclude(80010, typeof(ProjectCreatedMessage))]
    [ProtoInclude(90010, typeof(ProjectDeletedMessage))]
    [ProtoInclude(100010, typeof(ProjectDeletingMessage))]
    [ProtoInclude(110010, typeof(ProjectDetailsChangedMessage))]
    [ProtoInclude(120010, typeof(ProjectFoldersCreatedMessage))]
    [ProtoInclude(130010, typeof(ProjectFoldersDeletedMessage))]
    [ProtoInclude(140010, typeof(ProjectFoldersUpdatedMessage))]
    [ProtoInclude(150010, typeof(ProjectFolderUsageUpdateMessage))]
    [ProtoInclude(160010, typeof(ProjectProtectionChangeMessage))]
    [ProtoInclude(170010, typeof(ProjectTotalChangedMessage))]
    [ProtoInclude(180010, typeof(ReportConfigurationAddedMessage))]
    [ProtoInclude(190010, typeof(ReportConfigurationsRemovedMessage))]
    [ProtoInclude(210010, typeof(ServerAlertMessage))]
    [ProtoInclude(220010, typeof(ServerBroadcastMessage))]
    [ProtoInclude(230010, typeof(ServerPoliciesUnitsChangedMessage))]
    [ProtoInclude(250010, typeof(SecurityUserMessage))]
    [ProtoInclude(260010, typeof(UserClientSessionAddedMessage))]
    [ProtoInclude(270010, typeof(UserClientSessionRemovedMessage))]
    [ProtoInclude(280010, typeof(UserClientTokenIdRequiredTargetedMessage))]
    [ProtoInclude(290010, typeof(UserOpenedProjectMessage))]
    [ProtoInclude(300010, typeof(ProjectIsArchivedChangedMessage))]
    [ProtoInclude(310010, typeof(Security.UserRenamedServerMessage))]
    [ProtoInclude(320010, typeof(NodeInheritanceChangedMessage))]
    public abstract class Message : IMessage
    {
        #region Constructors

        protected Message() { }

        #endregion

        #region Properties

        /// <summary>
        /// Contains the clientId, if any, which this message will
        /// be processed by. A value of <see langword="null"/>
        /// means this <see cref="Message"/> shall be processed by all
        /// <see cref="Client"/>s.
        /// </summary>
        [DataMember]
        [ProtoMember(2000)]
        public int? ClientId { get; set; }

        /// <summary>
        /// Critical messages will be persisted through server shutdown
        /// and will never be dropped when checking ttl.
        /// </summary>
        [DataMember]
        [ProtoMember(2001)]
        public bool IsCritical { get; protected set; } = false;
        #endregion
    }

    /// <summary>
    /// Root for messages about one user, registered on Message under 250010. Its subtypes are
    /// listed here, starting with UserPrivilegesChangedMessage at 100.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(100, typeof(UserPrivilegesChangedMessage))]
    public abstract class SecurityUserMessage : Message
    {
        #region Constructors

        /// <summary>
        /// For deserialization. UserId stays Guid.Empty until it is read.
        /// </summary>
        protected SecurityUserMessage() { }

        /// <summary>
        /// Subclasses pass the affected user's id here.
        /// </summary>
        protected SecurityUserMessage(Guid userId)
        {
            UserId = userId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Tag 1000 keeps this field clear of the include number 100 declared on this class.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public Guid UserId { get; set; }

        #endregion
    }
}
