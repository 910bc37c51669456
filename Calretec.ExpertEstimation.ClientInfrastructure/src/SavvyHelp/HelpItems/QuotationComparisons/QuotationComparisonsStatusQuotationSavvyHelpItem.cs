using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons {
    /// <summary>
    /// Context help for the quotation status grid column. Title is the target description, a space,
    /// the grid column description and a colon. For example, descriptions "A" and "B" give "A B:".
    /// </summary>
    public class QuotationComparisonsStatusQuotationSavvyHelpItem : ISavvyHelpItem {
        #region Implementation of ISavvyHelpItem

        /// <summary>
        /// The target for this savvy help item.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsQuotationStatus;

        /// <summary>
        /// The type of UI element this savvy help activates on.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        /// <summary>
        /// The application area this savvy help part applies to.
        /// </summary>
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisons;

        /// <summary>
        /// The title of the currently shown help.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// The content of the currently shown help.
        /// </summary>
        public string Content => QuotationComparisonsSavvyDescriptions.QuotationStatus;

        /// <summary>
        /// The related help targets to show in the help window.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            // Rebuilt on every read, with one RelatedSavvyHelpTarget for each listed target.
            get
            {
                // Holds the other quotation comparisons targets and leaves out this item's own.
                // The window target comes last, and the returned list keeps this order.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonsLock,
                    SavvyHelpTarget.QuotationComparisonsName,
                    SavvyHelpTarget.QuotationComparisonsDescription,
                    SavvyHelpTarget.QuotationComparisonsNumberOfQuoters,
                    SavvyHelpTarget.QuotationComparisonsResourceCount,
                    SavvyHelpTarget.QuotationComparisonsSelectedQuoterName,
                    SavvyHelpTarget.QuotationComparisonsSelectedQuoteTotal,
                    SavvyHelpTarget.QuotationComparisonsPercentDifference,
                    SavvyHelpTarget.QuotationComparisonsSelectedQuoterStatus,
                    SavvyHelpTarget.QuotationComparisonsWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <summary>
        /// The html page name that contains the description for this help item.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons.htm";

        #endregion Implementation of ISavvyHelpItem
    }
}
