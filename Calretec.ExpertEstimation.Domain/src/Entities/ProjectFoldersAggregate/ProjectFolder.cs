/*
 * Represents a named folder that points to its parent by id. The convenience constructor generates
 * a fresh id, and both non-default constructors reject a null or empty name through Guard before
 * assigning anything.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;

[ProtoContract(Surrogate = typeof(ProjectFolderSurrogate))]
public class ProjectFolder : Entity, IProjectFolder
{
    public static readonly Guid RootFolderId = Guid.Empty;

    /// <summary>
    /// The folder the client lists every project under; it is never stored.
    /// </summary>
    public static readonly Guid ShowAllProjectsFolderId = new Guid("6C1B5E2A-3F4D-4B8E-9A7C-2D5E8F0A1B3C");

    /// <summary>
    /// The parameterless constructor skips the name guard and leaves Name null, and the public Name
    /// setter also bypasses the guard.
    /// </summary>
    public ProjectFolder()
    {
    }

    public ProjectFolder(string name, Guid parentId) : this(Guid.NewGuid(), name, parentId)
    {
    }

    [JsonConstructor]
    public ProjectFolder(Guid id, string name, Guid parentId) : base(id)
    {
        Guard.AgainstNullOrEmpty(name, nameof(name));

        Name = name;
        ParentId = parentId;
    }

    public Guid ParentId { get; set; }
    public string Name { get; set; }
}
