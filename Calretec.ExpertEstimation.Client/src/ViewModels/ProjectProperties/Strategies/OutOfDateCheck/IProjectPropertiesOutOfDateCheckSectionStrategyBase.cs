using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    /// <summary>
    /// Each strategy compares existing and new data for one project properties section only.
    /// </summary>
    public interface IProjectPropertiesOutOfDateCheckSectionStrategyBase
    {
        ProjectPropertiesSection Section { get; }

        /// <summary>
        /// Determine whether the given section data is out of date.
        /// </summary>
        bool IsSectionOutOfDate(
                ProjectPropertiesClientDataModel existingDataModel,
                ProjectPropertiesClientDataModel newDataModel);
    }
}
