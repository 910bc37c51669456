/*
 * Holds the persisted, schema-versioned project metadata keyed by project id, plus a lookup from
 * project name to id. Adding, removing and renaming return a bool, and access dates can be set for
 * several projects in one call.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IProjectSchedule : ISystemAggregate, IGetPersisted
    {
        IReadOnlyDictionary<Guid, IProjectMetadata> ProjectMetadata { get; }
        IReadOnlyDictionary<string, Guid> ProjectNames { get; }
        bool AddProjectMetadata(IProjectMetadata projectMetadata);
        bool RemoveProjectMetadata(Guid id);
        void SetDateLastAccessed(Dictionary<Guid, DateTime> projectDatesById);
        bool UpdateProjectName(Guid projectId, string newName);
    }
}
