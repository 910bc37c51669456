/*
 * Turns a project source reference into display text, using a map of known project names and the
 * id of the open project.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public static class ProjectSourceHelper
{
    /// <summary>
    /// Null source gives the unresolved text, and a null map gives an empty string. An id missing
    /// from the map gives the unavailable text with the stored name, or the unresolved text without
    /// one. Only a found id is compared with currentProjectId, so the open project must be in the
    /// map to show as this project.
    /// </summary>
    public static string GetProjectSourceProjectName(ProjectSource projectSource,
        Dictionary<Guid, string> projectNameById,
        Guid currentProjectId)
    {
        if (projectSource == null)
        {
            return Resources.ProjectSourceUnresolved;
        }

        if (projectNameById == null)
        {
            return string.Empty;
        }

        var projectName = string.Empty;
        if (!projectNameById.TryGetValue(projectSource.ProjectId, out projectName))
        {
            return projectSource.ProjectName.IsNullOrWhiteSpace()
                ? Resources.ProjectSourceUnresolved
                : Resources.ProjectSourceUnavailable.FormatWith(projectSource.ProjectName);
        }

        return projectSource.ProjectId == currentProjectId
            ? Resources.ProjectSourceThisProject
            : projectName;
    }
}
