/*
 * Describes the spread results action in the workflow help area. Unlike the column items, it also
 * exposes a parent target, the workflow window, and its related list points to the other workflow
 * steps and that same window.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.Workflow
{
    public class WorkflowSpreadResultsSavvyHelpItem : ISavvyHelpItem
	{
        public string Content => WorkflowSavvyDescriptions.SpreadResults;

        public SavvyHelpTarget Target => SavvyHelpTarget.WorkflowSpreadResults;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Action;

        public SavvyHelpArea Area => SavvyHelpArea.Workflow;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Seven targets, not including spread results itself, built anew on each read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.WorkflowProjectProperties,
            SavvyHelpTarget.WorkflowGlobalDefines,
            SavvyHelpTarget.WorkflowResourceExplorer,
            SavvyHelpTarget.WorkflowDirectCostSchedule,
            SavvyHelpTarget.WorkflowOverheadCostSchedule,
            SavvyHelpTarget.WorkflowProjectSummary,
            SavvyHelpTarget.WorkflowWindow
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// Names the workflow window as the parent, which is also the last related entry; a new
        /// wrapper is created on every read.
        /// </summary>
        public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.WorkflowWindow);

        public string HelpFilePage => "Workflow_Window.htm";
    }
}
