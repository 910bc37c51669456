/*
 * Maps a single project folder to and from a protobuf-net contract, copying its id, name and
 * parent id as they are. Null converts to null in both directions.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using ProtoBuf;

#pragma warning disable RECS0165
namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectFolderSurrogate
    {
        public ProjectFolderSurrogate()
        { }

        public ProjectFolderSurrogate(Guid id, string name, Guid parentId)
        {
            Id = id;
            Name = name;
            ParentId = parentId;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        /// <summary>
        /// ParentId is a non-nullable Guid, so whatever value the source uses to mark a missing
        /// parent passes through unchanged.
        /// </summary>
        [ProtoMember(3)]
        public Guid ParentId { get; }

        public static implicit operator ProjectFolderSurrogate(ProjectFolder value)
        {
            return value == null ? null : new ProjectFolderSurrogate(value.Id, value.Name, value.ParentId);
        }

        public static implicit operator ProjectFolder(ProjectFolderSurrogate value)
        {
            return value == null ? null : new ProjectFolder(value.Id, value.Name, value.ParentId);
        }
    }
