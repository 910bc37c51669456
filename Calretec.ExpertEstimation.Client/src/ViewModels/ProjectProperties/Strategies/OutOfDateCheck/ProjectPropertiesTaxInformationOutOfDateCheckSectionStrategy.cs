/*
 * Flags the tax information section as out of date when the provisional-sum tax inclusion flag,
 * the sales tax rate or the sales tax name differs between the existing and new models.
 */
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;



namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    public sealed class ProjectPropertiesTaxInformationOutOfDateCheckSectionStrategy : ProjectPropertiesOutOfDateCheckSectionStrategyBase<ProjectPropertiesTaxInformationClientDataModel>
    {
        public override ProjectPropertiesSection Section => ProjectPropertiesSection.TaxInformation;

        /// <inheritdoc />
        protected override bool IsSectionOutOfDate(ProjectPropertiesTaxInformationClientDataModel existingSectionModel, ProjectPropertiesTaxInformationClientDataModel newSectionModel)
        {
            if(existingSectionModel.ProvisionalSumValuesAreInclusiveOfTax != newSectionModel.ProvisionalSumValuesAreInclusiveOfTax)
            {
                return true;
            }
            // Operand order is reversed from the first check; each check still returns true on the
            // first difference found.
            if (newSectionModel.SalesTaxRate != existingSectionModel.SalesTaxRate)
            {
                return true;
            }
            if(newSectionModel.SalesTaxName != existingSectionModel.SalesTaxName)
            {
                return true;
            }

            // False means all three values compared equal.
            return false;
        }
    }
}
