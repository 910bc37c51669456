/*
 * Carries a code set's settings, its codes and its Id for DataContract and protobuf-net
 * serialization. Unlike CodeSetDto it has no RootCode, and its protobuf tags are numbered
 * differently.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CodeSets
{
    /// <summary>
    /// A removed code set with its codes, kept so that it can be inserted again (undo of a
    /// remove).
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class CodeSetReInsertModel
    {
        /// <summary>
        /// Id takes tag 1, so each setting sits one tag higher than the same setting in CodeSetDto,
        /// and bytes written for one type do not line up with the other.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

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
        public bool ValuesCalculatedBasedOnSpreadResults { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public CodeSetInheritAllocationsMode InheritAllocationsMode { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialised empty list with the decoded
        /// codes rather than add them to it.
        /// </summary>
        [ProtoMember(7, OverwriteList = true)]
        [DataMember]
        public List<CodeDto> Items { get; set; } = new List<CodeDto>();
    }
}
