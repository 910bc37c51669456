/*
 * Serializes a project's folder collection with protobuf-net. Going out, it copies the id, version
 * and schema version and turns each folder into a ProjectFolderSurrogate. Coming back, it rebuilds
 * the folders the same way, hands them with the schema version to the ProjectFolders constructor,
 * and then sets Id and Version. Null maps to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using ProtoBuf;

#pragma warning disable RECS0165
namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectFoldersSurrogate
{
        public ProjectFoldersSurrogate()
        {
            Folders = new List<ProjectFolderSurrogate>();
        }

        public ProjectFoldersSurrogate(Guid id, List<ProjectFolderSurrogate> folders, int version, int schemaVersion)
        {
            Id = id;
            Folders = folders;
            Version = version;
            SchemaVersion = schemaVersion;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public List<ProjectFolderSurrogate> Folders { get; }

        [ProtoMember(3)]
        public int Version { get; }

        [ProtoMember(4)]
        public int SchemaVersion { get; }

        public static implicit operator ProjectFoldersSurrogate(ProjectFolders value)
        {
            return value == null ? null : new ProjectFoldersSurrogate(
                value.Id,
                value.Folders.Select(i => (ProjectFolderSurrogate)i).ToList(),
                value.Version,
                value.SchemaVersion);
        }

        public static implicit operator ProjectFolders(ProjectFoldersSurrogate value)
        {
            // Id and Version are set after construction because the constructor takes only the
            // folder list and the schema version. Dropping the initializer would lose both values
            // on a round trip.
            return value == null ? null : new ProjectFolders(value.Folders.Select(i => (ProjectFolder)i).ToList(), value.SchemaVersion)
            {
                Id = value.Id,
                Version = value.Version
            };
        }
    }
