/*
 * Maps a ProjectNote, meaning its project id, lock id, raw content bytes and version, to and from
 * a protobuf-net contract, with null mapping to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectNoteSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public Guid LockId { get; }

        [ProtoMember(3)]
        public byte[] Content { get; }

        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// Content starts as an empty array so an instance built without data never exposes a null
        /// byte array.
        /// </summary>
        public ProjectNoteSurrogate()
        {
            Content = new byte[0];
        }

        public ProjectNoteSurrogate(Guid projectId, Guid lockId, byte[] content, int version)
        {
            ProjectId = projectId;
            LockId = lockId;
            // The array reference given to this constructor is stored as is, without copying.
            Content = content;
            Version = version;
        }
        
        public static implicit operator ProjectNoteSurrogate(ProjectNote value)
        {
            return value != null
                ? new ProjectNoteSurrogate(value.Id, value.LockId, value.Content, value.Version)
                : (ProjectNoteSurrogate) null;
        }

        public static implicit operator ProjectNote(ProjectNoteSurrogate value)
        {
            // The surrogate's ProjectId becomes the note's first constructor argument, and Version
            // is set after construction through the initializer.
            return value != null ? new ProjectNote(value.ProjectId, value.LockId, value.Content){Version = value.Version} : null;
        }
    }
}
