/*
 * One line of a resource calculation sheet as a flat record, using protobuf tags 1 to 5 and the
 * DataContract name ResourceCalculationReinsert.
 */
using System;

namespace Calretec.ExpertEstimation.ReInsert
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://calretec.com.au/ExpertEstimation", Name = "ResourceCalculationReinsert")]
    [ProtoBuf.ProtoContractAttribute]
    public class ResourceCalculationSheetLineReinsertModel
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }
        
        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LineNumber { get; set; }

        [ProtoBuf.ProtoMemberAttribute(3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        /// <summary>
        /// Nullable, so a line can carry no value at all. This is kept distinct from a value of
        /// zero.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal? Value { get; set; }

        [ProtoBuf.ProtoMemberAttribute(5)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Formula { get; set; }
    }
}
