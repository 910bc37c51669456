/*
 * Supplies the help entry for the projects list field on the linked projects page. It mirrors the
 * linked-projects list entry, with the two fields' roles swapped.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.LinkedProjects
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesLinkedProjectsProjectListSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ProjectPropertiesLinkedProjectsSavvyDescriptions.ProjectsList;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesLinkedProjectsProjectsList;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// The target and element type are fixed here, so the title text depends only on what
        /// GetDescription returns for those two values.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists the linked-projects list field and then the page, and leaves out this entry's own
        /// target.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesLinkedProjectsLinkedProjectsList,
                    SavvyHelpTarget.ProjectPropertiesLinkedProjectsPage,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_Linked_Projects.htm";
    }
}
