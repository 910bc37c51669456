/*
 * Reports changed calculation settings of a project; the settings DTO passed in is exposed as
 * MarginSettings, a name that differs from the constructor parameter.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectCalculationPropertiesChanged : ProjectRelatedFact
    {
        public ProjectCalculationPropertiesChanged(Guid projectId, ProjectPropertiesCalculationsDto projectCalculationSettings) : base(projectId)
        {
            MarginSettings = projectCalculationSettings;
        }        

        public ProjectPropertiesCalculationsDto MarginSettings { get; private set; }
    }
}
