/*
 * Protobuf contract for a report item tied to a metric, exposing the metric's id and name.
 */
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Dtos.Reports;

[ProtoContract]
public interface IMetricReportItemDto
{
    /// <summary>
    /// Protobuf tag numbers identify fields on the wire, so changing them breaks reading of data
    /// already serialized.
    /// </summary>
    [ProtoMember(1)]
    Guid MetricId { get; }

    [ProtoMember(2)]
    string MetricName { get; }
}
