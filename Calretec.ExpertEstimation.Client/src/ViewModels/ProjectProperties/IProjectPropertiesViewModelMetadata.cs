/*
 * Metadata for a project properties view model: its section, its name and an optional supported
 * edition.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties
{
    public interface IProjectPropertiesViewModelMetadata
    {
        ProjectPropertiesSection Section { get; }
        Editions? SupportedInEditions { get; }
        string SectionName { get; }
    }
}
