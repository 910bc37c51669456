/*
 * Converts a ProjectSchedule, made of an id, a set of project metadata entries, a version and a
 * schema version, to and from a protobuf-net contract. Going out, the metadata becomes an array of
 * ProjectMetadataSurrogate built from each entry's Value. Coming back, each surrogate becomes a
 * ProjectMetadata typed as IProjectMetadata. Null maps to null.
 */
using System;
using ProtoBuf;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    // ReSharper disable once UnusedMember.Global
    public class ProjectScheduleSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        /// <summary>
        /// Initialised to an empty array so the private constructor leaves no null collection.
        /// </summary>
        [ProtoMember(2)]
        public ProjectMetadataSurrogate[] ProjectMetadata { get; } = Array.Empty<ProjectMetadataSurrogate>();
        
        [ProtoMember(3)]
        public int Version { get; }
        
        [ProtoMember(4)]
        public int SchemaVersion { get; }
        
        private ProjectScheduleSurrogate()
        {
        }

        public ProjectScheduleSurrogate(Guid id, ProjectMetadataSurrogate[] projectMetadata, int version, int schemaVersion)
        {
            Id = id;
            // A null array argument is replaced with an empty one, so the conversion back never
            // enumerates null.
            ProjectMetadata = projectMetadata ?? Array.Empty<ProjectMetadataSurrogate>();
            Version = version;
            SchemaVersion = schemaVersion;
        }
        
        public static implicit operator ProjectScheduleSurrogate(ProjectSchedule value)
        {
            if (value == null) return null;
            
            // Only each entry's Value is stored; the keys of the source collection are not kept in
            // the surrogate.
            var projectMetadata = value.ProjectMetadata.Select(item => new ProjectMetadataSurrogate(item.Value))
                .ToArray();

            // Version and SchemaVersion are both int, so their argument order must match the
            // constructor's.
            return new ProjectScheduleSurrogate(value.Id, projectMetadata, value.Version, value.SchemaVersion);
        }

        public static implicit operator ProjectSchedule(ProjectScheduleSurrogate value)
        {
            if (value == null) return null;

            // Each item goes through the implicit ProjectMetadata conversion and is then widened
            // to IProjectMetadata for the constructor.
            var projectMetadata = value.ProjectMetadata.Select(item => (IProjectMetadata)(ProjectMetadata) item).ToArray();
            
            return new ProjectSchedule(value.Id, projectMetadata, value.Version, value.SchemaVersion);
        }
    }
}
