/*
 * Describes the help entry for the project summary's margin adjustment field as a set of read-only
 * properties with nothing stored. Content and HelpFilePage give the text and page, while Target,
 * ElementType and Area place the entry.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectSummary
{
    public class ProjectSummaryMarginAdjustmentSavvyHelpItem : ISavvyHelpItem
    {
        #region ISavvyHelpItem

        public string Content => ProjectSummarySavvyDescriptions.MarginAdjustment;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectSummaryMarginAdjustment;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectSummary;

        /// <summary>
        /// Recomputed on each read: with Target described as A and ElementType described as B, the
        /// heading is "A B:".
        /// </summary>
        public string Title => "{0} {1}:"
                        .FormatWith(
                            Target.GetDescription(),
                            ElementType.GetDescription());
        /// <summary>
        /// Holds the eight other project summary targets, not this one, wrapped in this order into
        /// a new list on every get.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectSummaryDirect,
            SavvyHelpTarget.ProjectSummaryOverhead,
            SavvyHelpTarget.ProjectSummaryTotalCosts,
            SavvyHelpTarget.ProjectSummaryMargin,
            SavvyHelpTarget.ProjectSummaryTotalMargin,
            SavvyHelpTarget.ProjectSummaryProvisionalSums,
            SavvyHelpTarget.ProjectSummaryProjectTotal,
            SavvyHelpTarget.ProjectSummaryWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Project_Summary_Window.htm";

        #endregion
    }
}
