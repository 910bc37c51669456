/*
 * Defines the help entry for the field that marks provisional sum values as inclusive of tax,
 * shown as a Field element in the project properties area. Its text comes from the tax information
 * descriptions. Its title is formatted from the Target and ElementType descriptions. Its related
 * targets are the tax name field, the tax rate field and the tax information page, and it uses the
 * same help file page as those entries.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.TaxInformation
{
    public class ProjectPropertiesTaxInformationProvisionalSumValuesAreInclusiveOfTaxSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesTaxInformationSavvyDescriptions.ProvisionalSumValuesAreInclusiveOfTax; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesTaxInformationProvisionalSumValuesAreInclusiveOfTax;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;
        public string Title
        {
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Lists the other two tax fields and then the page, each wrapped in a
                // RelatedSavvyHelpTarget. A new list is built on every access, so edits by one
                // caller do not carry over to the next.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesTaxInformationTaxName,
                    SavvyHelpTarget.ProjectPropertiesTaxInformationTaxRate,
					SavvyHelpTarget.ProjectPropertiesTaxInformationPage
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
        public string HelpFilePage => "Project_Properties_-_TaxInformation.htm";
    }
}
