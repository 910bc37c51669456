/*
 * Records one resource type's direct and overhead totals and their sum.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    /// <summary>
    /// SkipConstructor lets protobuf-net build instances without a parameterless constructor, which
    /// this class lacks. TotalCosts is then read from the stream rather than recomputed.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [DataContract]
    public class ProjectSummaryResourceTypeTotalsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string ResourceType { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public decimal DirectTotal { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal OverheadTotal { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public decimal TotalCosts { get; set; }

        internal ProjectSummaryResourceTypeTotalsDto(string resourceTypeName, decimal directTotal, decimal overheadTotal)
        {
            ResourceType = resourceTypeName;
            DirectTotal = directTotal;
            OverheadTotal = overheadTotal;
            // The sum is fixed at construction, for example 100 + 25 gives 125. Later setter
            // changes to either part do not update it.
            TotalCosts = directTotal + overheadTotal;
        }
    }
}
