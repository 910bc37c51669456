/*
 * Records the new set of defined project message levels. The property is get-only, but it holds
 * the caller's List itself, so its contents can still change.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Facts.Project.ProjectMessages
{
    public class ProjectPropertiesProjectMessageDefinedLevelsChanged : ProjectRelatedFact
    {
        public ProjectPropertiesProjectMessageDefinedLevelsChanged(Guid projectId,
            List<ProjectMessageLevelConfiguration> updatedDefinedLevels) : base(projectId)
        {
            UpdatedDefinedLevels = updatedDefinedLevels;
        }

        public List<ProjectMessageLevelConfiguration> UpdatedDefinedLevels { get; }
    }
}
