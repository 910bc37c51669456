/*
 * Tells clients that a matrix define's description changed, identifying the define by matrix id
 * and name and carrying the new description. All values come through the four-argument
 * constructor; the private setters keep them fixed for other code, while the serializers still
 * fill them when reading.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [ProtoBuf.ProtoContract]
    [DataContract]
    public sealed class MatrixDefineDescriptionChangedMessage : ProjectScopedMessage
    {
        public MatrixDefineDescriptionChangedMessage() : base(Guid.Empty)
        {
        }

        public MatrixDefineDescriptionChangedMessage(Guid projectId, Guid matrixId, string name, string description) : base(projectId)
        {
            MatrixId = matrixId;
            Name = name;
            Description = description;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public string Description { get; private set; }
    }
}
