/*
 * Defines a help entry whose Target is the project summary margin field and whose text is the
 * Margin description. All members are expression-bodied properties, so the class keeps no state
 * and any instance yields the same values.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectSummary
{
    public class ProjectSummaryOverallSavvyHelpItem : ISavvyHelpItem
    {
        #region ISavvyHelpItem

        public string Content => ProjectSummarySavvyDescriptions.Margin;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectSummaryMargin;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectSummary;

        /// <summary>
        /// The two placeholders take the descriptions of Target and ElementType, so the heading
        /// follows whatever those properties return.
        /// </summary>
        public string Title => "{0} {1}:"
                        .FormatWith(
                            Target.GetDescription(),
                            ElementType.GetDescription());
        /// <summary>
        /// Leaves out ProjectSummaryMargin, which is this entry's own Target; each read builds a
        /// fresh list of eight wrapped targets in the listed order.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectSummaryDirect,
            SavvyHelpTarget.ProjectSummaryOverhead,
            SavvyHelpTarget.ProjectSummaryTotalCosts,
            SavvyHelpTarget.ProjectSummaryMarginAdjustment,
            SavvyHelpTarget.ProjectSummaryTotalMargin,
            SavvyHelpTarget.ProjectSummaryProvisionalSums,
            SavvyHelpTarget.ProjectSummaryProjectTotal,
            SavvyHelpTarget.ProjectSummaryWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Project_Summary_Window.htm";

        #endregion
    }
}
