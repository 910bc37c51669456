using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixItem's value in project, 
    ///     used by Matrix item to determine if 
    ///     use mattix item use in project 
    ///     Value. in this class maintain its values only.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class MatrixItemUseInProjectDto
    {
        [DataMember]
        [ProtoMember(1)]
        public MatrixItemIdentifier Id { get; set; }

        /// <summary>
        /// Both values are nullable, so an item with no value set stands apart from one with a
        /// value of zero.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal? UseInProject { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal? ValueInProject { get; set; }
    }
}
