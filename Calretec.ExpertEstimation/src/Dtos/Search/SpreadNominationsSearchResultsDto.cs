/*
 * Carries spread nomination search hits, each pairing matched Content and a
 * SpreadNominationsResultField value with an item's Guid and line number. The wrapper gathers them
 * in a list that protobuf-net or DataContractSerializer can serialize.
 */
using Calretec.ExpertEstimation.Enums.Search;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class SpreadNominationsSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public SpreadNominationsResultField Field
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public Guid ItemId
        {
            get; set;
        }

        /// <summary>
        /// ItemLineNumber is tag 4 here, while the line number in the postmargin and premargin hits
        /// is tag 3, because tags are numbered per class.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public int ItemLineNumber
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class SpreadNominationsSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<SpreadNominationsSearchResultDto> Results
        {
            get; set;
        } = new List<SpreadNominationsSearchResultDto>();
    }
}
