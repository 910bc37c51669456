/*
 * Carries a project's id, name, folder id and optional last-accessed time as a protobuf-net
 * contract, and converts it to and from ProjectMetadata, mapping null to null both ways.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public sealed class ProjectMetadataSurrogate
    {
        // ReSharper disable once UnusedMember.Local
        private ProjectMetadataSurrogate()
        {
        }

        /// <summary>
        /// Reads through the IProjectMetadata interface, so any implementation can be copied; a
        /// null argument throws NullReferenceException when its members are read.
        /// </summary>
        public ProjectMetadataSurrogate(IProjectMetadata value)
            : this(value.Id, value.Name, value.FolderId, value.DateLastAccessed)
        {
        }
        
        public ProjectMetadataSurrogate(Guid id, string name, Guid folderId, DateTime? dateLastAccessed)
        {
            Id = id;
            Name = name;
            FolderId = folderId;
            DateLastAccessed = dateLastAccessed;
        }

        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [ProtoMember(2)]
        public string Name { get; private set; }

        [ProtoMember(3)]
        public Guid FolderId { get; private set; }

        [ProtoMember(4)]
        public DateTime? DateLastAccessed { get; private set; }

         public static implicit operator ProjectMetadataSurrogate(ProjectMetadata value)
        {
            return value != null ? new ProjectMetadataSurrogate(value) : null;
        }
        
        /// <summary>
        /// Builds a new ProjectMetadata from the four stored values; DateLastAccessed stays null
        /// when none was recorded.
        /// </summary>
        public static implicit operator ProjectMetadata(ProjectMetadataSurrogate value)
        {
            return value != null ? new ProjectMetadata(value.Id, value.Name, value.FolderId, value.DateLastAccessed) : null;
        }
    }
}
