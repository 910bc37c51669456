/*
 * One risk or opportunity line, with nullable amounts for labour, material, plant, subcontract and
 * other, a likelihood percentage, a line number and a comment. Create copies any
 * IRiskAndOpportunity into this serializable form, and every property is virtual.
 */
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class RiskAndOpportunityDto : IRiskAndOpportunity
    {
        [ProtoMember(1)]
        [DataMember]
        public virtual int LineNumber { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public virtual string Comment { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public virtual decimal? Labour { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public virtual decimal? Material { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public virtual decimal? Plant { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public virtual decimal? Subcontract { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public virtual decimal? Other { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public virtual decimal? PercentageLikely { get; set; }

        /// <summary>
        /// Copies all eight properties one by one, so later changes to the source do not reach the
        /// DTO; null amounts and a null comment pass through unchanged. A null risk throws
        /// NullReferenceException.
        /// </summary>
        public static RiskAndOpportunityDto Create(IRiskAndOpportunity risk)
        {
            return new RiskAndOpportunityDto
            {
                LineNumber = risk.LineNumber,
                Comment = risk.Comment,
                Labour = risk.Labour,
                Material = risk.Material,
                Other = risk.Other,
                PercentageLikely = risk.PercentageLikely,
                Plant = risk.Plant,
                Subcontract = risk.Subcontract
            };
        }
    }
}
