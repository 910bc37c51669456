/*
 * Gives the help entry for the project summary overhead field. Its Target and Area route it to
 * that field, ElementType marks it as a field rather than a window, and the remaining properties
 * supply text, heading, related links and page.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectSummary
{
    public class ProjectSummaryOverheadSavvyHelpItem : ISavvyHelpItem
    {
        #region ISavvyHelpItem

        public string Content => ProjectSummarySavvyDescriptions.Overhead;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectSummaryOverhead;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectSummary;

        /// <summary>
        /// Evaluated on every access rather than cached, so a different description for either enum
        /// value shows up in the heading.
        /// </summary>
        public string Title => "{0} {1}:"
                        .FormatWith(
                            Target.GetDescription(),
                            ElementType.GetDescription());
        /// <summary>
        /// Every project summary target except Overhead itself, eight in all, mapped one to one
        /// into RelatedSavvyHelpTarget objects.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectSummaryDirect,
            SavvyHelpTarget.ProjectSummaryTotalCosts,
            SavvyHelpTarget.ProjectSummaryMargin,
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
