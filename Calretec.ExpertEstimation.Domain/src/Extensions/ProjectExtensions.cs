/*
 * Projects a Project entity into four separate DTOs: calculation settings, tax information,
 * resource properties and display formatting. Each one copies a fixed set of properties from the
 * project or from settings objects it holds.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class ProjectExtensions
    {
        public static ProjectCalulationSettingsDto ToCalculationSettingsDto(this Project project)
        {
            // Combines two flags from the project's MarginSettings with two flags held on the
            // project itself.
            return new ProjectCalulationSettingsDto
            {
                IncludeProvisionalSumsInContractValueMargin = project.MarginSettings.IncludeProvisionalSumsInContractValueMargin,
                CalculateContractValueMarginsAsOne = project.MarginSettings.CalculateContractValueMarginsAsOne,
                CalculateResourceUnitsPerUnit = project.CalculateResourceUnitsPerUnit,
                CalculateUnfinishedTotals = project.CalculateUnfinishedTotals
            };
        }

        public static TaxInformationDto ToTaxInformationDto(this Project project)
        {
            // Tax name and rate are copied as stored, along with whether provisional sum values
            // already include tax.
            return new TaxInformationDto
            {
                ProvisionalSumValuesAreInclusiveOfTax = project.ProvisionalSumValuesAreInclusiveOfTax,
                SalesTaxName = project.SalesTaxName,
                SalesTaxRate = project.SalesTaxRate
            };
        }

        public static ProjectResourcePropertiesDto ToResourcePropertiesDto(this Project project)
        {
            // The sell rate type comes from SpreadCalculatorSettings, and Version is copied so the
            // DTO carries the project's version.
            return new ProjectResourcePropertiesDto
            {
                CalculateResourceSellRateType = project.SpreadCalculatorSettings.CalculateResourceSellRateType,
                OtherResourceTypeTitle = project.OtherResourceTypeTitle,
                EnforceUppercaseResourceNames = project.EnforceUppercaseResourceNames,
                Version = project.Version
            };
        }

        public static ProjectPropertiesDisplayDto ToFormatPropertiesDto(this Project project)
        {
            // Produces one display element per project formatting element, in the same order.
            // OverrideUserSettings becomes Override, and Colour goes through an explicit cast to
            // SerializableColor.
            return new ProjectPropertiesDisplayDto
            {
                FormattingElements = project.ProjectFormatting.FormattingElements.Select(i => new ProjectPropertiesDisplayFormattingElement
                {
                    Element = i.Element,
                    Override = i.OverrideUserSettings,
                    Colour = (SerializableColor)i.Colour
                }).ToList()
            };
        }
    }
}
