/*
 * Supplies the help entry for the linked-projects list field on the project properties linked
 * projects page. Each property is an expression body that is evaluated again on every read, so the
 * item stores nothing between calls.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.LinkedProjects
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesLinkedProjectsLinkedProjectsSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ProjectPropertiesLinkedProjectsSavvyDescriptions.LinkedProjects;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesLinkedProjectsLinkedProjectsList;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Builds a new list on each read and wraps the targets in order, so a caller that changes
        /// the returned list does not affect later reads.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesLinkedProjectsProjectsList,
                    SavvyHelpTarget.ProjectPropertiesLinkedProjectsPage,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_Linked_Projects.htm";
    }
}
