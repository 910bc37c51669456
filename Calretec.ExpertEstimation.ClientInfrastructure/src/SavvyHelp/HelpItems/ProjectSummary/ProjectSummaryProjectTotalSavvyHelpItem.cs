/*
 * Represents the help entry for the project total field of the project summary. The values are
 * constants exposed through getters, so the type has no fields, needs no setup and can be read in
 * any order.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectSummary
{
    public class ProjectSummaryProjectTotalSavvyHelpItem : ISavvyHelpItem
    {
        #region ISavvyHelpItem

        public string Content => ProjectSummarySavvyDescriptions.ProjectTotal;

        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectSummaryProjectTotal;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Field;

        public SavvyHelpArea Area => SavvyHelpArea.ProjectSummary;

        /// <summary>
        /// Formats "{0} {1}:" with Target's description first and ElementType's second, ending in a
        /// colon.
        /// </summary>
        public string Title => "{0} {1}:"
                        .FormatWith(
                            Target.GetDescription(),
                            ElementType.GetDescription());
        /// <summary>
        /// Omits ProjectTotal so the entry does not link to itself; the eight remaining targets
        /// keep this order in the returned list, which is newly created per read.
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
            SavvyHelpTarget.ProjectSummaryWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
        public string HelpFilePage => "Project_Summary_Window.htm";

        #endregion
    }
}
