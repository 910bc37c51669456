/*
 * Reports that a matrix's description changed within a project. Only the project id comes through
 * the constructor; the sender sets MatrixId and Description afterwards, and they travel under
 * protobuf tags 1 and 2.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixDescriptionChangedMessage : ProjectScopedMessage
    {
        public MatrixDescriptionChangedMessage() : base(Guid.Empty)
        {

        }

        public MatrixDescriptionChangedMessage(Guid projectId) : base(projectId)
        {

        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Description { get; set; }
    }
}
