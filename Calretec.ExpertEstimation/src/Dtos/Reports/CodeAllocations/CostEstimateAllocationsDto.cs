/*
 * A named pair of optional cost and income amounts, used as the allocation on a cost-estimate
 * line.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class CostEstimateAllocationsDto
    {
        private CostEstimateAllocationsDto() { }

        /// <summary>
        /// Cost and income default to null, so callers may pass a name alone.
        /// </summary>
        public CostEstimateAllocationsDto(string name, decimal? cost = null, decimal? income = null)
        {
            Name = name; 
            Cost = cost;
            Income = income;
        }

        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public decimal? Cost { get; set; }

        [ProtoMember(3)]
        public decimal? Income { get; set; }

    }
}
