/*
 * Supplies the help entry for the linked projects page as a whole. It uses the same help file page
 * as the two field entries in its folder.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.LinkedProjects
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesLinkedProjectsPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ProjectPropertiesLinkedProjectsSavvyDescriptions.Page;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesLinkedProjectsPage;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// Fills the "{0} {1}:" pattern with the target's description and then the page element
        /// type's description, so the title ends with a colon.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Names the projects list field and the linked-projects list field, so the page help links
        /// to both fields on it.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesLinkedProjectsProjectsList,
                    SavvyHelpTarget.ProjectPropertiesLinkedProjectsLinkedProjectsList,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_Linked_Projects.htm";
    }
}
