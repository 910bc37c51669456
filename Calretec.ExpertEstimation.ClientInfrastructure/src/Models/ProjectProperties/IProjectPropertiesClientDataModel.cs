/*
 * Exposes the ProjectPropertiesSection value that a project properties model reports.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public interface IProjectPropertiesClientDataModel
    {
        ProjectPropertiesSection Section { get; }
    }
}
