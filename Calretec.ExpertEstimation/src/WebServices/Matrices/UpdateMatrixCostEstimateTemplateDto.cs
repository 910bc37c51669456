/*
 * Pairs a matrix item location with a cost estimate template id, under protobuf tags 1 and 2, with
 * both values also serialized as data contract members.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixCostEstimateTemplateDto
    {
        [ProtoMember(1)]
        [DataMember]
        public MatrixItemLocation Location { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid TemplateId { get; set; }
    }
}
