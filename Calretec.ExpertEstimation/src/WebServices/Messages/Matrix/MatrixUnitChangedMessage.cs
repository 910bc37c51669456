/*
 * Reports a matrix's new unit text within a project; MatrixId and Unit are publicly settable and
 * filled by the sender after the project-id constructor runs.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixUnitChangedMessage : ProjectScopedMessage
    {
        public MatrixUnitChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixUnitChangedMessage(Guid projectId) : base(projectId)
        {
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Unit { get; set; }
    }
}
