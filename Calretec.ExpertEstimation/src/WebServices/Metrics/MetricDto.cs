/*
 * Carries one metric: its id, name, description, optional minimum and maximum, result type,
 * optional result and calculation sheet. The full constructor fills defaults for omitted
 * arguments, whereas the parameterless one leaves CalculationSheet null.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [DataContract]
    [ProtoContract]
    public class MetricDto
    {
        #region Constructors

        public MetricDto() { }

        public MetricDto(Guid id, string name, string description, decimal? minimum = null, decimal? maximum = null, MetricResultType? resultType = null, decimal? result = null, MetricCalculationSheetDto calculationSheet = null)
        {
            Id = id;
            Name = name;
            Description = description;
            Minimum = minimum;
            Maximum = maximum;
            // A null resultType becomes the enum's default, the member with value 0, so ResultType
            // is always set after this constructor.
            ResultType = resultType.GetValueOrDefault();
            Result = result;
            // A missing sheet is replaced by an empty one with a Guid.Empty id and no lines.
            CalculationSheet = calculationSheet ?? new MetricCalculationSheetDto();
        }

        #endregion

        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? Minimum { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? Maximum { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public MetricResultType ResultType { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal? Result { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public MetricCalculationSheetDto CalculationSheet { get; set; }

        #endregion
    }
}
