using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class MatrixDefineDto
    {
        /// <summary>
        /// Tags 1 to 5 are fixed for the protobuf contract.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        //The value as held in the Core. I.e. the MCA scores multiplied by 100, and the 'Use in Project' scores multiplied by 10
        [ProtoMember(4)]
        [DataMember]
        public decimal Value { get; set; }

        /// <summary>
        /// SortOrder sets the position of this define among the matrix's defines.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public int SortOrder { get; set; }
    }
}
