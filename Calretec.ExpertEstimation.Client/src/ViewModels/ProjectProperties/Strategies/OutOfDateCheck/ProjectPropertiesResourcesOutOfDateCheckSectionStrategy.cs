/*
 * Decides whether the resources section of project properties has changed between an existing and
 * a new model, returning true at the first difference. Four scalar settings are compared first,
 * then the user defined columns as an unordered match on four fields, then the age-limit
 * dictionary key by key.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    public sealed class ProjectPropertiesResourcesOutOfDateCheckSectionStrategy : ProjectPropertiesOutOfDateCheckSectionStrategyBase<ProjectPropertiesResourcesClientDataModel>
    {
        /// <summary>
        /// Identifies the resources section as the one this strategy compares.
        /// </summary>
        public override ProjectPropertiesSection Section => ProjectPropertiesSection.Resources;

        /// <inheritdoc />
        protected override bool IsSectionOutOfDate(ProjectPropertiesResourcesClientDataModel existingSectionModel, ProjectPropertiesResourcesClientDataModel newSectionModel)
        {

            if (existingSectionModel.CalculateResourceSellRateMode != newSectionModel.CalculateResourceSellRateMode)
            {
                return true;
            }
            if (existingSectionModel.OtherResourceTypeTitle != newSectionModel.OtherResourceTypeTitle)
            {
                return true;
            }
            if (existingSectionModel.EnforceUppercaseResourceNames != newSectionModel.EnforceUppercaseResourceNames)
            {
                return true;
            }
            if (existingSectionModel.ForceNewResourceNamesToUpper != newSectionModel.ForceNewResourceNamesToUpper)
            {
                return true;
            }
            


            // Catches columns added to the new model, which the loop below would miss because it
            // only looks up existing columns in the new list.
            if (existingSectionModel.ResourceUserDefinedColumns.Count != newSectionModel.ResourceUserDefinedColumns.Count)
            {
                return true;
            }

            foreach (var existingUdc in existingSectionModel.ResourceUserDefinedColumns)
            {
                // An existing column counts as unchanged only if some new column matches its Id,
                // Name, Description and Reference together, in any position; more than one full
                // match makes SingleOrDefault throw instead of returning.
                var newUdc = newSectionModel.ResourceUserDefinedColumns
                        .SingleOrDefault(udc => udc.Id == existingUdc.Id
                            && udc.Name == existingUdc.Name
                            && udc.Description == existingUdc.Description
                            && udc.Reference == existingUdc.Reference);
                if (newUdc == null)
                {
                    return true;
                }
            }


            if (existingSectionModel.ResourceLastModifiedAgeLimit.Count != newSectionModel.ResourceLastModifiedAgeLimit.Count)
            {
                return true;
            }
            foreach (var existingRlmalPair in existingSectionModel.ResourceLastModifiedAgeLimit)
            {
                // Equal counts plus every key found with an equal value means the entries are
                // identical; values are nullable, so an existing 30 against a new null is a
                // change, while null against null is not.
                if (!newSectionModel.ResourceLastModifiedAgeLimit.TryGetValue(existingRlmalPair.Key, out int? value) || value != existingRlmalPair.Value)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
