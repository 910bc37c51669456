/*
 * Indexes project metadata by project id, alongside a reverse map from name to id that compares
 * names case-insensitively under current-culture rules. Add, remove and rename keep the two maps
 * in step, so renames belong in UpdateProjectName rather than on the metadata object. The
 * parameterless constructor uses KnownId and schema version 1, while the other rebuilds both maps
 * from a stored array. Each dictionary call is atomic on its own, but multi-step methods are not
 * locked as a whole.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;

[ProtoContract(Surrogate = typeof(ProjectScheduleSurrogate))]
public class ProjectSchedule : Aggregate, IProjectSchedule
{
    internal static readonly Guid KnownId = new Guid("C761EE9D-1112-4A97-8687-B900CE866649");

    private readonly ConcurrentDictionary<Guid, IProjectMetadata> _projectMetadata;

    private readonly ConcurrentDictionary<string, Guid> _projectNames;

    public ProjectSchedule()
    {
        Id = KnownId;
        SchemaVersion = 1;
        _projectMetadata = new ConcurrentDictionary<Guid, IProjectMetadata>();
        _projectNames = new ConcurrentDictionary<string, Guid>(StringComparer.CurrentCultureIgnoreCase);
    }

    public ProjectSchedule(Guid id, IProjectMetadata[] projectMetadata, int version, int schemaVersion)
    {
        Id = id;
        Version = version;
        SchemaVersion = schemaVersion;
        // Duplicate ids in the array make the ConcurrentDictionary constructor throw. This map
        // must be filled before BuildProjectNamesDictionary runs, because that method reads it.
        _projectMetadata = new ConcurrentDictionary<Guid, IProjectMetadata>(projectMetadata.Select(item => new KeyValuePair<Guid, IProjectMetadata>(item.Id, item)));
        _projectNames = BuildProjectNamesDictionary();
    }

    public int SchemaVersion { get; set; }

    public IReadOnlyDictionary<Guid, IProjectMetadata> ProjectMetadata => _projectMetadata;

    public IReadOnlyDictionary<string, Guid> ProjectNames => _projectNames;

    public bool AddProjectMetadata(IProjectMetadata projectMetadata)
    {
        if (!_projectMetadata.TryAdd(projectMetadata.Id, projectMetadata))
        {
            return false;
        }

        // If the name is already mapped, ignoring case, it stays with the first project; the new
        // project is still stored and the call returns true. For example, adding "Plan" as A and
        // then "plan" as B keeps "Plan" mapped to A.
        _projectNames.TryAdd(projectMetadata.Name, projectMetadata.Id);
        return true;
    }

    public bool RemoveProjectMetadata(Guid id)
    {
        // The name is removed through ICollection, which matches both key and value, so it is
        // dropped only if it maps to this id. If A owns "Plan" and B is also named "plan",
        // removing B leaves "Plan" mapped to A.
        if (!_projectMetadata.TryRemove(id, out var projectMetadata))
        {
            return false;
        }

        ((ICollection<KeyValuePair<string, Guid>>)_projectNames).Remove(new KeyValuePair<string, Guid>(projectMetadata.Name, id));
        return true;
    }

    public void SetDateLastAccessed(Dictionary<Guid, DateTime> projectDatesById)
    {
        // Ids that have no metadata entry are skipped silently.
        foreach(var projectDateById in projectDatesById)
            if (_projectMetadata.TryGetValue(projectDateById.Key, out var projectMetadata))
            {
                projectMetadata.SetDateLastAccessed(projectDateById.Value);
            }
    }

    /// <summary>
    /// The name is set on the metadata before the map is updated. If the new name is already mapped
    /// to another project, false is returned and nothing is changed.
    /// </summary>
    public bool UpdateProjectName(Guid projectId, string newName)
    {
        if (!_projectMetadata.TryGetValue(projectId, out var projectMetadata))
        {
            return false;
        }

        var oldName = projectMetadata.Name;
        // A match on this same project passes, so a case-only rename such as "plan" to "Plan"
        // succeeds.
        if (_projectNames.TryGetValue(newName, out var existingId) && existingId != projectId)
        {
            return false;
        }
        projectMetadata.SetName(newName);
        if (oldName != null)
        {
            _projectNames.TryRemove(oldName, out _);
        }
        return _projectNames.TryAdd(newName, projectId);
    }

    private ConcurrentDictionary<string, Guid> BuildProjectNamesDictionary()
    {
        // Names that match ignoring case keep one entry, as AddProjectMetadata keeps the first.
        return new(_projectMetadata.Values.GroupBy(item => item.Name, StringComparer.CurrentCultureIgnoreCase).Select(names => new KeyValuePair<string, Guid>(names.Key, names.First().Id)).ToArray(), StringComparer.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// The folder id is not checked against any folder; false means only that the project id is
    /// unknown.
    /// </summary>
    public bool UpdateProjectFolder(Guid projectId, Guid folderId)
    {
        if (!_projectMetadata.TryGetValue(projectId, out var projectMetadata))
        {
            return false;
        }

        projectMetadata.SetFolderId(folderId);

        return true;
    }

    public string FindUniqueProjectName(string desiredProjectName)
    {
        // The lookup is case-insensitive, so "plan" counts as taken when "Plan" exists; only then
        // is ToUniqueString asked for a variant against all current names.
        return ProjectNames.ContainsKey(desiredProjectName) ? desiredProjectName.ToUniqueString(ProjectNames.Keys, StringComparison.CurrentCultureIgnoreCase) : desiredProjectName;
    }
}
