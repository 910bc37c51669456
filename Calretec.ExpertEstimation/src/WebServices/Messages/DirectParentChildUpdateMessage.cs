/*
 * Announces for one project whether ParentChildInUse holds, sent as a single flag under protobuf
 * tag 1.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class DirectParentChildUpdateMessage : ProjectScopedMessage
    {
        #region Properties

        /// <summary>
        /// The setter is public, so the flag can also change after construction.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public bool ParentChildInUse { get; set; }

        #endregion

        #region Constructors

        public DirectParentChildUpdateMessage() : base(Guid.Empty) { }

        public DirectParentChildUpdateMessage(Guid projectId, bool parentChildInUse) : base(projectId)
        {
            ParentChildInUse = parentChildInUse;
        }

        #endregion
    }
}
