/*
 * Describes the calendar page of the cash flow scenario options window as a Page-type help item,
 * linking to the window and to five other pages rather than to any fields.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.Calendar
{
    public class CashFlowScenarioOptionsCalendarPageSavvyHelpItem : ISavvyHelpItem
    {
        public string Content => CashFlowScenarioOptionsSavvyDescriptions.CalendarPage;
        public SavvyHelpTarget Target => SavvyHelpTarget.CashFlowScenarioOptionsCalendarPage;
        /// <summary>
        /// Page, unlike the column items, which changes the element-type word the title appends.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Page;
        public SavvyHelpArea Area => SavvyHelpArea.CashFlowScenarioOptions;

        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// Five sibling pages follow the window, and a new list is built on each read.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets => new List<SavvyHelpTarget>
        {
            SavvyHelpTarget.CashFlowScenarioOptionsWindow,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentProcessingPage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage,
            SavvyHelpTarget.CashFlowScenarioOptionsIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredIncomePage,
            SavvyHelpTarget.CashFlowScenarioOptionsCostPaymentLagPage,
        }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
    }
}
