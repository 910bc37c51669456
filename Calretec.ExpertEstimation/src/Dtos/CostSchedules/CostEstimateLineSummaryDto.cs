/*
 * Holds a summary of one cost-estimate line: its id, line number, resource, quantities, formula,
 * description and exclusion flag. The same properties are read by both protobuf-net, through the
 * numbered ProtoMember tags, and DataContract serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class CostEstimateLineSummaryDto

    {
        /// <summary>
        /// In the protobuf stream, tag numbers rather than property names identify each field, so
        /// renumbering a member stops data that was already written from being read back correctly.
        /// </summary>
        [ProtoMember(1)] [DataMember] public Guid Id { get; set; }

        [ProtoMember(2)] [DataMember] public int LineNumber { get; set; }

        [ProtoMember(3)] [DataMember] public Guid? ResourceId { get; set; }

        [ProtoMember(4)] [DataMember] public decimal? Quantity { get; set; }
        
        [ProtoMember(5)] 
        [DataMember]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        [ProtoMember(6)] [DataMember] public decimal? Number { get; set; }

        [ProtoMember(7)] [DataMember] public decimal? Production { get; set; }

        [ProtoMember(8)] [DataMember] public decimal? ResourceQuantity { get; set; }

        [ProtoMember(9)] [DataMember] public string Formula { get; set; }

        [ProtoMember(10)] [DataMember] public string Description { get; set; }
        
        /// <summary>
        /// With OverwriteList, protobuf-net replaces this dictionary on deserialization instead of
        /// adding entries to it, and the initializer gives a new instance an empty dictionary
        /// rather than null.
        /// </summary>
        [ProtoMember(11, OverwriteList = true)] 
        [DataMember]
        public Dictionary<Guid, ResourceUsageDto> ReferencedLineResourceUsage { get; set; }
            = new Dictionary<Guid, ResourceUsageDto>();

        [ProtoMember(12, OverwriteList = true)]
        [DataMember]
        public List<string> ReferencedDefines { get; set; } = new List<string>();
        
        [ProtoMember(13)]
        [DataMember]
        public bool IsExcluded { get; set; }
    }
}
