/*
 * The project-properties section for resource settings: how resource sell rates are calculated,
 * two upper-case naming flags, the title for the Other resource type, the resource user-defined
 * columns and a last-modified age limit for each ResourceType. Section always reports Resources.
 * The list and the dictionary are stored by reference, not copied.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesResourcesClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesResourcesClientDataModel(
            CalculateResourceSellRateMode calculateResourceSellRateMode,
            bool enforceUppercaseResourceNames,
            bool forceNewResourceNamesToUpper,
            string otherResourceTypeTitle,
            List<ProjectPropertiesResourceUserColumnClientDataModel> resourceUserDefinedColumns,
            Dictionary<ResourceType, int?> resourceLastModifiedAgeLimit)
        {
            CalculateResourceSellRateMode = calculateResourceSellRateMode;
            EnforceUppercaseResourceNames = enforceUppercaseResourceNames;
            ForceNewResourceNamesToUpper = forceNewResourceNamesToUpper;
            OtherResourceTypeTitle = otherResourceTypeTitle;
            ResourceUserDefinedColumns = resourceUserDefinedColumns;
            ResourceLastModifiedAgeLimit = resourceLastModifiedAgeLimit;
        }

        public CalculateResourceSellRateMode CalculateResourceSellRateMode { get; set; }

        public bool EnforceUppercaseResourceNames { get; set; }

        /// <summary>
        /// Stored separately from EnforceUppercaseResourceNames; neither flag is set from the
        /// other.
        /// </summary>
        public bool ForceNewResourceNamesToUpper { get; set; }

        public string OtherResourceTypeTitle { get; set; }

        /// <summary>
        /// Values are nullable, so a ResourceType can be present with no limit value, or absent
        /// from the dictionary altogether.
        /// </summary>
        public Dictionary<ResourceType, int?> ResourceLastModifiedAgeLimit { get; set; }

        public List<ProjectPropertiesResourceUserColumnClientDataModel> ResourceUserDefinedColumns { get; set; }

        public ProjectPropertiesSection Section => ProjectPropertiesSection.Resources;
    }
}
