/*
 * Requests the cost estimate of one template within a matrix, identified by both the matrix id and
 * the template id.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    [ProtoContract]
    [DataContract]
    public class GetMatrixTemplateCostEstimateRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid MatrixCostEstimateTemplateId { get; set; }
    }
}
