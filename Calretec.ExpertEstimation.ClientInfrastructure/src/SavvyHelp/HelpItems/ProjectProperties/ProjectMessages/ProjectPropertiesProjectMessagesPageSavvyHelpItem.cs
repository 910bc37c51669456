/*
 * Supplies the help entry for the project messages page. It is the only item in this group that
 * has no related targets.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.ProjectMessages
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesProjectMessagesPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ProjectPropertiesProjectMessagesSavvyDescriptions.Page;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesProjectMessagesPage;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Selecting over an empty list gives an empty list rather than null, so callers can
        /// enumerate the result without a null check. Adding targets to the initializer is enough
        /// to link them.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>().Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_ProjectMessages.htm";
    }
}
