/*
 * A per-project entry held by ProjectSchedule: id, name, folder id and an optional last-access
 * date. Each is changed through plain setters that raise no domain facts.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;

[ProtoContract(Surrogate = typeof(ProjectMetadataSurrogate))]
public class ProjectMetadata : Entity, IProjectMetadata
{
    public string Name { get; private set; } = string.Empty;

    public ProjectMetadata()
    {
    }

    public ProjectMetadata(Guid id, string name, Guid folderId, DateTime? dateLastAccessed = null)
    {
        Id = id;
        Name = name;
        FolderId = folderId;
        DateLastAccessed = dateLastAccessed;
    }

    public DateTime? DateLastAccessed { get; private set; }

    public Guid FolderId { get; private set; }

    public void SetDateLastAccessed(DateTime date)
    {
        DateLastAccessed = date;
    }

    /// <summary>
    /// Calling this directly leaves ProjectSchedule's name map unchanged.
    /// ProjectSchedule.UpdateProjectName calls it and then rekeys the map.
    /// </summary>
    public void SetName(string name)
    {
        Name = name;
    }

    public void SetFolderId(Guid folderId)
    {
        FolderId = folderId;
    }
}
