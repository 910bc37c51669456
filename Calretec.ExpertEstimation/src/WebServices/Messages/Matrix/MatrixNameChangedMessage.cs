/*
 * Reports a matrix's new name within a project; the sender fills MatrixId and Name after
 * construction.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixNameChangedMessage : ProjectScopedMessage
    {
        public MatrixNameChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixNameChangedMessage(Guid projectId) : this(projectId, null)
        {
        }

        public MatrixNameChangedMessage(Guid projectId, int? clientId) : base(projectId)
        {
            // The one-argument constructor arrives here with a null client id, so ClientId is
            // non-null only when a caller passes one.
            ClientId = clientId;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }
    }
}
