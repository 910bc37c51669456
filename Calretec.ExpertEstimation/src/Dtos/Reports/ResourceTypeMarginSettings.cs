/*
 * Holds the pair of margin percentages for one resource type: one for risks and opportunities and
 * one for pre-margin adjustments. It implements IResourceTypeMarginSettings and IGetPersisted with
 * plain properties that both serializers can read.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Calculations.Calculators;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class ResourceTypeMarginSettings : IResourceTypeMarginSettings, IGetPersisted
    {
        [DataMember, ProtoMember(1)]
        public decimal RiskOpportunitiesMarginPercentage { get; set; }

        [DataMember, ProtoMember(2)]
        public decimal PremarginAdjustmentsMarginPercentage { get; set; }
    }
}
