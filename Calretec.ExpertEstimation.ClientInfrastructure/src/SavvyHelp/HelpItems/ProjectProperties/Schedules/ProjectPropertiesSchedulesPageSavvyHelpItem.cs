/*
 * Supplies the help entry for the schedules page itself, typed as a page element rather than a
 * grid column.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Schedules
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesSchedulesPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ProjectPropertiesSchedulesSavvyDescriptions.Page;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSchedulesPage;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        /// <summary>
        /// Uses the page element type's description where the column entries use the grid column
        /// one, so the two kinds of title differ after the target text.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists all three grid columns of the schedules page, with name first.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesSchedulesName,
                    SavvyHelpTarget.ProjectPropertiesSchedulesDescription,
                    SavvyHelpTarget.ProjectPropertiesSchedulesReference,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_Schedules.htm";
    }
}
