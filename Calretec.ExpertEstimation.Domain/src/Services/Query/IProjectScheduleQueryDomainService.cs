/*
 * Declares project lookups: all projects, projects by ids, metadata by name, projects linking to a
 * project, all ids, and metadata keyed by id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectScheduleQueryDomainService
    {
        Project[] GetAllProjects();
        Project[] GetProjects(Guid[] ids);
        /// <summary>
        /// Finds by name and returns metadata, not the Project entity.
        /// </summary>
        IProjectMetadata GetProjectWithName(string projectName);
        Guid[] GetProjectsThatLinkToAProject(Guid projectId);
        Guid[] GetAllProjectIds();
        /// <summary>
        /// Takes no arguments and returns metadata keyed by project Guid.
        /// </summary>
        IReadOnlyDictionary<Guid, IProjectMetadata> GetProjectMetaDataById();
    }
}
