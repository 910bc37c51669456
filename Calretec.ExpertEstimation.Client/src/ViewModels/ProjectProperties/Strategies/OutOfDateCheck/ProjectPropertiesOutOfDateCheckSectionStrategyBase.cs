using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    /// <summary>
    /// Takes the strategy's section model out of both project properties models and compares
    /// only those. A section missing on either side counts as out of date.
    /// </summary>
    public abstract class ProjectPropertiesOutOfDateCheckSectionStrategyBase<TSectionModel> : IProjectPropertiesOutOfDateCheckSectionStrategyBase
        where TSectionModel : class, IProjectPropertiesClientDataModel
    {
        public abstract ProjectPropertiesSection Section { get; }

        public bool IsSectionOutOfDate(ProjectPropertiesClientDataModel existingDataModel, ProjectPropertiesClientDataModel newDataModel)
        {
            var existingSectionModel = existingDataModel?.GetModelForSection<TSectionModel>(Section);
            var newSectionModel = newDataModel?.GetModelForSection<TSectionModel>(Section);
            if (existingSectionModel == null || newSectionModel == null)
            {
                return !ReferenceEquals(existingSectionModel, newSectionModel);
            }

            return IsSectionOutOfDate(existingSectionModel, newSectionModel);
        }

        /// <summary>
        /// Compares the section's settings; true when any differs.
        /// </summary>
        protected abstract bool IsSectionOutOfDate(TSectionModel existingSectionModel, TSectionModel newSectionModel);
    }
}
