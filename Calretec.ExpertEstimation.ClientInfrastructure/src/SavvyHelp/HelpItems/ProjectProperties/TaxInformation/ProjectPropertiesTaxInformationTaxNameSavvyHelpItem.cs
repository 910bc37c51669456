/*
 * Defines the help entry for the tax name field on the project properties tax information page.
 * Content reads the tax name text from the tax information descriptions, and Title is formatted as
 * "<target description> <element type description>:". RelatedHelpTargets points to the provisional
 * sum field, the tax rate field and the tax information page. HelpFilePage gives the same page
 * name that the other tax information entries use.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.TaxInformation
{
    public class ProjectPropertiesTaxInformationTaxNameSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesTaxInformationSavvyDescriptions.TaxName; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesTaxInformationTaxName;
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
                // The other two tax fields come first and the page comes last, and the targets are
                // wrapped in this order. Every get builds a new list.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesTaxInformationProvisionalSumValuesAreInclusiveOfTax,
                    SavvyHelpTarget.ProjectPropertiesTaxInformationTaxRate,
					SavvyHelpTarget.ProjectPropertiesTaxInformationPage
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
        public string HelpFilePage => "Project_Properties_-_TaxInformation.htm";
    }
}
