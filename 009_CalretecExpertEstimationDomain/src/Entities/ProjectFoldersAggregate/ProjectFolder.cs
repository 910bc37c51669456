using System;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;

[ProtoContract(Surrogate = typeof(ProjectFolderSurrogate))]
public class ProjectFolder : Entity, IProjectFolder
{
    /// <summary>
    /// Folders whose parent is Guid.Empty sit at the root.
    /// </summary>
    public static readonly Guid RootFolderId = Guid.Empty;

    public ProjectFolder()
    {
    }

    public ProjectFolder(string name, Guid parentId) : this(Guid.NewGuid(), name, parentId)
    {
    }

    [JsonConstructor]
    public ProjectFolder(Guid id, string name, Guid parentId) : base(id)
    {
        // A folder name must not be null or empty; the parameterless constructor skips this check.
        Guard.AgainstNullOrEmpty(name, nameof(name));

        Name = name;
        ParentId = parentId;
    }

    public Guid ParentId { get; set; }
    public string Name { get; set; }
}
