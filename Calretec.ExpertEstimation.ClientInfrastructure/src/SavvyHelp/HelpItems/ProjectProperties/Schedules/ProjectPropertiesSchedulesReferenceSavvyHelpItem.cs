/*
 * Supplies the help entry for the reference column of the schedules grid. It is built the same way
 * as the name and description column entries.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties.Schedules
{
    using System.Collections.Generic;
    using System.Linq;
    using Binding;
    using ClientInfrastructure.Enums.SavvyHelp;
    using Extensions;

    public class ProjectPropertiesSchedulesReferenceSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// Read from the schedules description holder on every access, so this item keeps no copy
        /// of the text.
        /// </summary>
        public string Content => ProjectPropertiesSchedulesSavvyDescriptions.Reference;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesSchedulesReference;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Lists name, description and page in that order, and leaves out this entry's own target.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectPropertiesSchedulesName,
                    SavvyHelpTarget.ProjectPropertiesSchedulesDescription,
                    SavvyHelpTarget.ProjectPropertiesSchedulesPage,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        public string HelpFilePage => "Project_Properties_-_Schedules.htm";
    }
}
