/*
 * Describes the help entry for the project summary window itself rather than one of its fields. It
 * follows the same property layout as the field entries, but marks its element type as Window.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectSummary
{
    public class ProjectSummaryWindowSavvyHelpItem : ISavvyHelpItem
    {
        #region ISavvyHelpItem

        public string Content => ProjectSummarySavvyDescriptions.Window;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectSummaryWindow;

        /// <summary>
        /// The only entry in this area whose element type is Window, which also changes the second
        /// half of Title.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectSummary;

        public string Title => "{0} {1}:"
                        .FormatWith(
                            Target.GetDescription(),
                            ElementType.GetDescription());
        /// <summary>
        /// Links to all eight field targets of the summary and not to the window target itself,
        /// newly built on each read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectSummaryDirect,
            SavvyHelpTarget.ProjectSummaryOverhead,
            SavvyHelpTarget.ProjectSummaryTotalCosts,
            SavvyHelpTarget.ProjectSummaryMargin,
            SavvyHelpTarget.ProjectSummaryMarginAdjustment,
            SavvyHelpTarget.ProjectSummaryTotalMargin,
            SavvyHelpTarget.ProjectSummaryProvisionalSums,
            SavvyHelpTarget.ProjectSummaryProjectTotal
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Project_Summary_Window.htm";

        #endregion
    }
}
