/*
 * A define entry of the kind stored in a calculation sheet line's ReferencedDefines, with scope,
 * name, description, reference text, numeric value and category, readable by protobuf-net and by
 * DataContractSerializer.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class ReferencedDefineClipboardModel : IAmAClipboardModel, IReferenceDefine, IGetPersisted
    {
        [ProtoMember(1)]
        [DataMember]
        public DefinedValueType Scope { get; set; }
        
        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }
        
        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }
        
        [ProtoMember(4)]
        [DataMember]
        public string Reference { get; set; }
        
        [ProtoMember(5)]
        [DataMember]
        public decimal Value { get; set; }
        
        /// <summary>
        /// Category is on protobuf tag 9, not 6; tags are matched by number, so it has to stay 9 to
        /// read data already written with it.
        /// </summary>
        [ProtoMember(9)]
        [DataMember]
        public string Category { get; set; }
    }
}
