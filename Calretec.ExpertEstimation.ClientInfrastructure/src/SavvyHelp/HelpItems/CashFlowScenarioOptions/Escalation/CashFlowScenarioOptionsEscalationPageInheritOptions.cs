/*
 * Holds two page-level help entries for escalation in the cash flow scenario options: one for the
 * page's inherit options and one for the escalation page itself. Both return fixed content,
 * target, element type and area, and build their title by plain concatenation. On each read, both
 * map an array of targets into a fresh RelatedSavvyHelpTarget list. The escalation page entry
 * lists the inherit-options target among its related targets, so help can lead from the page to
 * that entry.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;


namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.Escalation
{
    public class CashFlowScenarioOptionsEscalationPageInheritOptions : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CashFlowScenarioOptionsEscalationPageInheritOptions;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsEscalationPageInheritOptions;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        /// <summary>
        /// Joins the two descriptions with a single space and adds no trailing colon, so
        /// descriptions "A" and "B" give "A B".
        /// </summary>
        public string Title => Target.GetDescription() + " " + ElementType.GetDescription();

        /// <summary>
        /// Seven targets, the window followed by six option pages, kept in this order; the trailing
        /// comma adds no element.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => 
            new[]
        {
            SavvyHelpTarget.CashFlowScenarioOptionsWindow,
            SavvyHelpTarget.CashFlowScenarioOptionsCalendarPage,
            SavvyHelpTarget.CashFlowScenarioOptionsIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,

        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }

    public class CashFlowScenarioOptionsEscalationPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.EscalationPage;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsEscalationPage;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        public string Title =>
            Target.GetDescription() + " " + ElementType.GetDescription();

        /// <summary>
        /// The same seven targets as the inherit-options entry in the same order, followed by the
        /// inherit-options target as the eighth.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
            new []
            {
                SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                SavvyHelpTarget.CashFlowScenarioOptionsCalendarPage,
                SavvyHelpTarget.CashFlowScenarioOptionsIncomePage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
                SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage,
                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,
                SavvyHelpTarget.CashFlowScenarioOptionsEscalationPageInheritOptions

            }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
