/*
 * Request body for adding one matrix item: where the item goes in the matrix and the name of the
 * cost estimate template to use, under protobuf tags 1 and 2.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Matrices;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class AddMatrixItemDto
    {
        [ProtoMember(1)]
        [DataMember]
        public MatrixItemLocation Location { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string MatrixCostEstimateTemplateName { get; set; }
    }
}
