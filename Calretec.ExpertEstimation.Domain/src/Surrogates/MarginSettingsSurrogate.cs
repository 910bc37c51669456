/*
 * Converts a project's MarginSettings aggregate to and from a protobuf-net contract. It stores the
 * project id, the margin settings payload and a version number. Null maps to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates {
    [ProtoContract]
    public class MarginSettingsSurrogate {
        public MarginSettingsSurrogate() {
        }

        public MarginSettingsSurrogate(Guid projectId, ProjectMarginSettingsSurrogate projectMarginSettings, int version) {
            this.ProjectId = projectId;
            this.ProjectMarginSettings = projectMarginSettings;
            this.Version = version;
        }

        /// <summary>
        /// Filled from the aggregate's Id on the way out, and passed back as the first constructor
        /// argument on the way in.
        /// </summary>
        [ProtoMember(1)] public Guid ProjectId { get; }

        [ProtoMember(2)] public ProjectMarginSettingsSurrogate ProjectMarginSettings { get; }

        [ProtoMember(3)] public int Version { get; }

        public static implicit operator MarginSettingsSurrogate(MarginSettings value)
        {
            return value == null
                ? (MarginSettingsSurrogate) null
                : new MarginSettingsSurrogate(value.Id, value.ProjectMarginSettings, value.Version);
        }

        /// <summary>
        /// The MarginSettings constructor takes only the project id and settings, so Version is set
        /// through an initializer. Without it, the stored version would not reach the rebuilt
        /// aggregate.
        /// </summary>
        public static implicit operator MarginSettings(MarginSettingsSurrogate value)
        {
            return value == null
                ? (MarginSettings)null
                : new MarginSettings(value.ProjectId, value.ProjectMarginSettings) { Version = value.Version };
        }
    }
}
