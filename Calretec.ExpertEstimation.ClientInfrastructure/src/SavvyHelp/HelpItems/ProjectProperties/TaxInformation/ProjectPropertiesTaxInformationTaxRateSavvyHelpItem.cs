/*
 * Defines the help entry for the tax rate field on the tax information page. Content is read from
 * the Details descriptions, which is why the Details namespace is imported, so changing the tax
 * rate text there changes this entry. The related targets are the tax name field, the provisional
 * sum field and the project properties details page. HelpFilePage names the tax information help
 * page.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Details;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.TaxInformation
{
    public class ProjectPropertiesTaxInformationTaxRateSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesDetailsSavvyDescriptions.TaxRate; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesTaxInformationTaxRate;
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
                // Its last entry is the details page, not the tax information page that the
                // sibling tax entries list. Each access wraps the targets in a new list.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesTaxInformationTaxName,
                    SavvyHelpTarget.ProjectPropertiesTaxInformationProvisionalSumValuesAreInclusiveOfTax,
					SavvyHelpTarget.ProjectPropertiesDetailsPage
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage => "Project_Properties_-_TaxInformation.htm";
    }
}
