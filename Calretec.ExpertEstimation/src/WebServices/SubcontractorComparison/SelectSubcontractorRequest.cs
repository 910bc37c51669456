/*
 * Identifies the subcontractor to select within a comparison by two ids, carried under protobuf
 * tags 1 and 2.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class SelectSubcontractorRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorId { get; set; }
    }
}
