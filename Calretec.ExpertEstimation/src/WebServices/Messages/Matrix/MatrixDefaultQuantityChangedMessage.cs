/*
 * Reports a new default quantity for a matrix within a project; the project-id constructor leaves
 * MatrixId empty and DefaultQuantity zero, so the sender sets both afterwards.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixDefaultQuantityChangedMessage : ProjectScopedMessage
    {
        public MatrixDefaultQuantityChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixDefaultQuantityChangedMessage(Guid projectId)
            : base(projectId)
        {
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public decimal DefaultQuantity { get; set; }
    }
}
