using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons {
    /// <summary>
    /// Context help for the selected quote total grid column. Its text comes from the QuoteTotal
    /// resource entry. If that entry is missing, ResourceManager.GetString returns null, so Content
    /// can be null.
    /// </summary>
    public class QuotationComparisonsSelectedQuoteTotalSavvyHelpItem : ISavvyHelpItem {
        #region Implementation of ISavvyHelpItem

        /// <summary>
        /// The target for this savvy help item.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsSelectedQuoteTotal;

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
        public string Content => QuotationComparisonsSavvyDescriptions.QuoteTotal;

        /// <summary>
        /// The related help targets to show in the help window.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            // Each read allocates a new list, with one wrapper for each target listed below.
            get
            {
                // Holds the other quotation comparisons targets and leaves out this item's own. A
                // column added to the area has to be added to each sibling list by hand.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonsLock,
                    SavvyHelpTarget.QuotationComparisonsName,
                    SavvyHelpTarget.QuotationComparisonsDescription,
                    SavvyHelpTarget.QuotationComparisonsNumberOfQuoters,
                    SavvyHelpTarget.QuotationComparisonsResourceCount,
                    SavvyHelpTarget.QuotationComparisonsSelectedQuoterName,
                    SavvyHelpTarget.QuotationComparisonsPercentDifference,
                    SavvyHelpTarget.QuotationComparisonsSelectedQuoterStatus,
                    SavvyHelpTarget.QuotationComparisonsQuotationStatus,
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
