/*
 * Carries a new decimal value for a matrix define, identified by its matrix id and name, within a
 * project. Values arrive through the four-argument constructor and are read-only to other code;
 * the parameterless constructor passes Guid.Empty as project id and leaves them at defaults.
 */
using Calretec.ExpertEstimation.WebServices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixDefineValueChangedMessage : ProjectScopedMessage
    {
        public MatrixDefineValueChangedMessage() : base(Guid.Empty)
        {

        }

        public MatrixDefineValueChangedMessage(Guid projectId, Guid matrixId, string name, decimal value) : base(projectId)
        {
            MatrixId = matrixId;
            Name = name;
            Value = value;
        }

        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; private set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public decimal Value { get; private set; }
    }
}
