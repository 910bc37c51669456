/*
 * Describes the workflow window itself in the workflow help area, with element type Window rather
 * than an action or a column. It declares no parent target, and its related list covers the
 * workflow steps, including spread results.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.Workflow
{
    public class WorkflowWindowSavvyHelpItem : ISavvyHelpItem
	{
        public string Content => WorkflowSavvyDescriptions.Window;

        public SavvyHelpTarget Target => SavvyHelpTarget.WorkflowWindow;

        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

        public SavvyHelpArea Area => SavvyHelpArea.Workflow;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Seven entries, with the window's own target excluded; spread results comes last, and
        /// each read returns a fresh list.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>{
            SavvyHelpTarget.WorkflowProjectProperties,
            SavvyHelpTarget.WorkflowGlobalDefines,
            SavvyHelpTarget.WorkflowResourceExplorer,
            SavvyHelpTarget.WorkflowDirectCostSchedule,
            SavvyHelpTarget.WorkflowOverheadCostSchedule,
            SavvyHelpTarget.WorkflowProjectSummary,
            SavvyHelpTarget.WorkflowSpreadResults
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

        /// <summary>
        /// The same page name as the spread results action.
        /// </summary>
        public string HelpFilePage => "Workflow_Window.htm";
    }
}
