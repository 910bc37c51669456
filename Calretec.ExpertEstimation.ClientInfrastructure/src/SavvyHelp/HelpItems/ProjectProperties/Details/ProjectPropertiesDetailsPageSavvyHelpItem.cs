/*
 * Describes the help entry for the Project Properties details page itself. It is marked as a page
 * rather than a field, and it returns fixed text, identity, area and help file page.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Details
{
    public class ProjectPropertiesDetailsPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content { get { return ProjectPropertiesDetailsSavvyDescriptions.Page; } }
        public SavvyHelpTarget Target { get { return SavvyHelpTarget.ProjectPropertiesDetailsPage; } }
        public SavvyHelpElementType ElementType { get { return SavvyHelpElementType.Page; } }
        public SavvyHelpArea Area { get { return SavvyHelpArea.ProjectProperties; } }

        /// <summary>
        /// The title fills the "{0} {1}:" pattern with the target's description and then the
        /// element type's description. Here the second part comes from the Page element type, not
        /// from Field.
        /// </summary>
        public string Title { get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); } }
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Lists all eight details field targets as related, in this order, and wraps each
                // one in a new RelatedSavvyHelpTarget. The page's own target is left out, and a
                // fresh list is returned on every read.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectName,
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectNameForReporting,
                    SavvyHelpTarget.ProjectPropertiesDetailsTenderNumber,
                    SavvyHelpTarget.ProjectPropertiesDetailsClient,
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectReferenceCode,
                    SavvyHelpTarget.ProjectPropertiesDetailsDescription,
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectStatus,
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectType
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public string HelpFilePage
        {
            get
            {
                return "Project_Properties_-_Details.htm";
            }
        }
    }
}
