/*
 * Holds one metric's result for reports: its id, name, description, optional minimum, maximum and
 * result values, and the result type.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    /// <summary>
    /// protobuf-net only writes MetricCalculationSheetReportDto fields when the base declares it;
    /// tag 100 must stay clear of the member numbers 1 to 7.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(100, typeof(MetricCalculationSheetReportDto))]
    public class MetricReportDto : IMetricReportItemDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid MetricId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string MetricName { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string MetricDescription { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? MinimumValue { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? MaximumValue { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? ResultValue { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public MetricResultType ResultType { get; set; }
    }
}
