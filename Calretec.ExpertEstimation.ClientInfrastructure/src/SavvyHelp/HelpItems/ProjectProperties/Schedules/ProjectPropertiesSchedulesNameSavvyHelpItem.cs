/*
 * Supplies the help entry for the name column of the schedules grid. It shares the schedules help
 * file page with the description, reference and page entries.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Schedules
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesSchedulesNameSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ProjectPropertiesSchedulesSavvyDescriptions.Name;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSchedulesName;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists the description, reference and page targets and leaves out this entry's own. A new
        /// list is built on every read, so a caller can change it without affecting later reads.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesSchedulesDescription,
                    SavvyHelpTarget.ProjectPropertiesSchedulesReference,
                    SavvyHelpTarget.ProjectPropertiesSchedulesPage,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_Schedules.htm";
    }
}
