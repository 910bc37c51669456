/*
 * Wraps an archived project's exported file bytes, with its id and version, for protobuf
 * serialization. It maps the entity's ExportedProjectFile to Data and back, and null converts to
 * null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;
using System;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ArchiveProjectSurrogate
    {
        public ArchiveProjectSurrogate() { }

        public ArchiveProjectSurrogate(Guid id, byte[] data)
        {
            Id = id;
            Data = data;
        }

        /// <summary>
        /// The two-argument constructor leaves Version at 0.
        /// </summary>
        public ArchiveProjectSurrogate(Guid id, byte[] data, int version) : this(id, data)
        {
            Version = version;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        /// <summary>
        /// OverwriteList makes deserialization replace the existing array instead of appending to
        /// it, and the initializer keeps Data as zero bytes when the parameterless constructor is
        /// used and no data arrives.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public byte[] Data { get; } = Array.Empty<byte>();

        [ProtoMember(3)]
        public int Version { get; }

        public static implicit operator ArchiveProject(ArchiveProjectSurrogate surrogate)
            => surrogate != null ? new ArchiveProject(surrogate.Id, surrogate.Data, surrogate.Version) : null;

        public static implicit operator ArchiveProjectSurrogate(ArchiveProject project)
            => project != null ? new ArchiveProjectSurrogate(project.Id, project.ExportedProjectFile, project.Version) : null;

    }
}
