/*
 * Provides the help entry for the provisional sums field in the project summary area. Content is
 * taken from the ProvisionalSum description, and the remaining properties are fixed values
 * computed on read.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectSummary
{
    public class ProjectSummaryProvisionalSumsSavvyHelpItem : ISavvyHelpItem
    {
        #region ISavvyHelpItem

        public string Content => ProjectSummarySavvyDescriptions.ProvisionalSum;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectSummaryProvisionalSums;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectSummary;

        /// <summary>
        /// Built from the target and element descriptions each time it is read, for example "A B:"
        /// when they are A and B.
        /// </summary>
        public string Title => "{0} {1}:"
                        .FormatWith(
                            Target.GetDescription(),
                            ElementType.GetDescription());
        /// <summary>
        /// Links to the eight other project summary targets; ProvisionalSums is left out, and each
        /// read returns a separate list the caller may change without affecting later reads.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.ProjectSummaryDirect,
            SavvyHelpTarget.ProjectSummaryOverhead,
            SavvyHelpTarget.ProjectSummaryTotalCosts,
            SavvyHelpTarget.ProjectSummaryMargin,
            SavvyHelpTarget.ProjectSummaryMarginAdjustment,
            SavvyHelpTarget.ProjectSummaryTotalMargin,
            SavvyHelpTarget.ProjectSummaryProjectTotal,
            SavvyHelpTarget.ProjectSummaryWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Project_Summary_Window.htm";

        #endregion
    }
}
