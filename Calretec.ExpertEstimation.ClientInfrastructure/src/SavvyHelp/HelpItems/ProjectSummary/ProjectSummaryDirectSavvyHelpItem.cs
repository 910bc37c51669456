/*
 * Describes one help entry for a field in the project summary area. All members return constants
 * or values built only from them: the title is composed from the descriptions of the target and
 * element type, the body text comes from a shared descriptions class, and the related targets are
 * used for cross-links.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectSummary
{
    public class ProjectSummaryDirectSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public string Content
        {
            get { return ProjectSummarySavvyDescriptions.Direct; }
        }


        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.ProjectSummaryDirect; }
        }

        public SavvyHelpElementType ElementType
        {
            get { return SavvyHelpElementType.Field; }
        }

        public SavvyHelpArea Area
        {
            get { return SavvyHelpArea.ProjectSummary; }
        }

        public string Title
        {
            // The pattern gives the target's description, a space, the element type's description
            // and a trailing colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // A new list is built on each read, so editing a returned list leaves later reads
                // unchanged. Entries keep the initializer's order, and the item's own Direct
                // target is left out.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.ProjectSummaryOverhead,
                    SavvyHelpTarget.ProjectSummaryTotalCosts,
                    SavvyHelpTarget.ProjectSummaryMargin,
                    SavvyHelpTarget.ProjectSummaryMarginAdjustment,
                    SavvyHelpTarget.ProjectSummaryTotalMargin,
                    SavvyHelpTarget.ProjectSummaryProvisionalSums,
                    SavvyHelpTarget.ProjectSummaryProjectTotal,
                    SavvyHelpTarget.ProjectSummaryWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <summary>
        /// Get-only auto-property with an initializer, so the page name is fixed per instance and
        /// cannot be reassigned.
        /// </summary>
        public string HelpFilePage { get; }  = "Project_Summary_Window.htm";

        #endregion
    }
}
