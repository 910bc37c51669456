/*
 * The project-properties section for sales tax: the rate, the name shown for the tax, and whether
 * provisional sum values already include tax. Section always reports TaxInformation.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesTaxInformationClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesTaxInformationClientDataModel(bool provisionalSumValuesAreInclusiveOfTax, decimal salesTaxRate, string salesTaxName)
        {
            ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
            SalesTaxRate = salesTaxRate;
            SalesTaxName = salesTaxName;
        }

        public bool ProvisionalSumValuesAreInclusiveOfTax { get; set; }

        /// <summary>
        /// Stored as given; this model fixes neither the scale of the rate nor any range for it.
        /// </summary>
        public decimal SalesTaxRate { get; set; }

        public string SalesTaxName { get; set; }

        public ProjectPropertiesSection Section => ProjectPropertiesSection.TaxInformation;
    }
}
