/*
 * Keeps archive projects in a dictionary keyed by their Id, so every lookup, update and delete
 * works by Id within this object alone and nothing outlives it. Dispose has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Infrastructure
{
  public class InMemoryArchiveProjectSession : IArchiveProjectSession
  {
    private readonly Dictionary<Guid, ArchiveProject> _archiveProjects = new Dictionary<Guid, ArchiveProject>();

    public void Dispose() { }

    public bool Exists(Guid id)
    {
      return _archiveProjects.ContainsKey(id);
    }

    public ArchiveProject Load(Guid id)
    {
      return _archiveProjects.GetValueOrDefault(id);
    }

    public ArchiveProject[] LoadAllMetadata()
    {
      return _archiveProjects.Values.ToArray();
    }

    public void Add(ArchiveProject project)
    {
      // Dictionary.Add throws ArgumentException if a project with the same Id is already stored;
      // replacing an entry goes through Update instead.
      _archiveProjects.Add(project.Id, project);
    }

    public bool Update(ArchiveProject project)
    {
      // Replaces only an entry whose Id is already present; an unknown Id returns false and adds
      // nothing.
      if (_archiveProjects.ContainsKey(project.Id))
      {
        _archiveProjects[project.Id] = project;
        return true;
      }

      return false;
    }

    public bool Update(Guid id, byte[] data)
    {
      if (_archiveProjects.ContainsKey(id))
      {
        // Changes the stored project through UpdateExportModel rather than swapping in another
        // object.
        _archiveProjects[id].UpdateExportModel(data);
        return true;
      }

      return false;
    }

    public bool Delete(Guid id)
    {
      if (_archiveProjects.ContainsKey(id))
      {
        _archiveProjects.Remove(id);
        return true;
      }

      return false;
    }
  }
}
