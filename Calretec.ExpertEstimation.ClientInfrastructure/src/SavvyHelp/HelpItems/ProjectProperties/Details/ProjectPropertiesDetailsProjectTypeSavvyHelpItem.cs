/*
 * Describes the help entry for the project type field on the Project Properties details page. It
 * returns fixed content, target, element type Field and area.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Details
{
    public class ProjectPropertiesDetailsProjectTypeSavvyHelpItem : ISavvyHelpItem
    {
        public string Content { get { return ProjectPropertiesDetailsSavvyDescriptions.ProjectType; } }
        public SavvyHelpTarget Target { get { return SavvyHelpTarget.ProjectPropertiesDetailsProjectType; } }
        public SavvyHelpElementType ElementType { get { return SavvyHelpElementType.Field; } }
        public SavvyHelpArea Area { get { return SavvyHelpArea.ProjectProperties; } }

        /// <summary>
        /// The title fills the "{0} {1}:" pattern with the target's description and then the
        /// element type's description, so it ends with a colon.
        /// </summary>
        public string Title { get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); } }
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Related entries are the seven other details fields followed by the details page,
                // and this field's own target is left out. A new list is built on each read and
                // keeps this order.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectName,
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectNameForReporting,
                    SavvyHelpTarget.ProjectPropertiesDetailsTenderNumber,
                    SavvyHelpTarget.ProjectPropertiesDetailsClient,
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectReferenceCode,
                    SavvyHelpTarget.ProjectPropertiesDetailsDescription,
                    SavvyHelpTarget.ProjectPropertiesDetailsProjectStatus,
                    SavvyHelpTarget.ProjectPropertiesDetailsPage
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <summary>
        /// Returns the same help file page name as the other details entries shown here.
        /// </summary>
        public string HelpFilePage
        {
            get
            {
                return "Project_Properties_-_Details.htm";
            }
        }
    }
}
