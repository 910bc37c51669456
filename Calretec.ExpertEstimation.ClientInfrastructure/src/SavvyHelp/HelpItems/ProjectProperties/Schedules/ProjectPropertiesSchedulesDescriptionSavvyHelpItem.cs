/*
 * Supplies the help entry for the description column of the schedules grid on the project
 * properties schedules page. Its related targets are the other three entries in the same folder,
 * and each of those lists this one back.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Schedules
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesSchedulesDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => ProjectPropertiesSchedulesSavvyDescriptions.Description;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSchedulesDescription;

        /// <summary>
        /// Uses GridColumn rather than Field, so the title ends with the grid column type's
        /// description.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// The related links are returned in the order written here.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesSchedulesName,
                    SavvyHelpTarget.ProjectPropertiesSchedulesReference,
                    SavvyHelpTarget.ProjectPropertiesSchedulesPage,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_Schedules.htm";
    }
}
