/*
 * Defines the help entry for the tax information page in the project properties area. Content
 * reads the page text from the tax information descriptions. Title is formatted from the Target
 * and ElementType descriptions. RelatedHelpTargets offers the three tax fields and, as its last
 * entry, this page's own target. The tax fields point back here and use the same help file page.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.TaxInformation
{
    public class ProjectPropertiesTaxInformationPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesTaxInformationSavvyDescriptions.Page; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesTaxInformationPage;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;
        public string Title
        {
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public string HelpFilePage => "Project_Properties_-_TaxInformation.htm";

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Each target is wrapped in a RelatedSavvyHelpTarget in the order listed, so the
                // order in which related entries are offered follows this list. Every get returns
                // a fresh list.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesTaxInformationProvisionalSumValuesAreInclusiveOfTax,
                    SavvyHelpTarget.ProjectPropertiesTaxInformationTaxName,
                    SavvyHelpTarget.ProjectPropertiesTaxInformationTaxRate,
					SavvyHelpTarget.ProjectPropertiesTaxInformationPage
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
    }
}
