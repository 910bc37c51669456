/*
 * Converts a project's set of metrics, its list of metric definitions and version number, to a
 * protobuf-net contract and back. The entity's Id is stored as ProjectId, and each metric goes
 * through MetricSurrogate's operators. Both operators map null to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MetricsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<MetricSurrogate> Items { get; }

        [ProtoMember(3)]
        public int Version { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. The empty list keeps Items non-null when
        /// a message has no metrics.
        /// </summary>
        public MetricsSurrogate()
        {
            Items = new List<MetricSurrogate>();
        }

        public MetricsSurrogate(Guid projectId, List<MetricSurrogate> items, int version)
        {
            ProjectId = projectId;
            Items = items;
            Version = version;
        }

        public static implicit operator MetricsSurrogate(Metrics value)
        {
            return value == null ? null : new MetricsSurrogate(
                value.Id,
                value.Items.Select(i => (MetricSurrogate)(Metric)i).ToList(),
                value.Version);
        }

        public static implicit operator Metrics(MetricsSurrogate value)
        {
            // A null Items is read as empty. Version is set by the initializer after construction
            // because the constructor doesn't take it.
            return value == null ? null : new Metrics(
                    value.ProjectId,
                    (value.Items ?? new List<MetricSurrogate>()).Select(i => (Metric)i).ToList())
                { Version = value.Version };
        }
    }
}
