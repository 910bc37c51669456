/*
 * Carries spread group search hits, each holding the matched Content, a SpreadGroupsResultField
 * value, and the group's Guid and name. The wrapper lists the records for protobuf-net or
 * DataContract serialization.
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
    public class SpreadGroupsSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public SpreadGroupsResultField Field
        {
            get; set;
        }

        /// <summary>
        /// SpreadGroupId is a Guid value type, so an unset one is Guid.Empty, not null.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Guid SpreadGroupId
        {
            get; set;
        }

        [ProtoMember(4)]
        [DataMember]
        public string SpreadGroupName
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class SpreadGroupsSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<SpreadGroupsSearchResultDto> Results
        {
            get; set;
        } = new List<SpreadGroupsSearchResultDto>();
    }
}
