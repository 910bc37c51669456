/*
 * Request for the analysis of one subcontractor comparison, serializable through both DataContract
 * and protobuf.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonAnalysisRequest : IRequest
    {

        /// <summary>
        /// Selects the comparison to analyse; protobuf field 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid SubcontractorComparisonId { get; set; }
    }
}
