using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons {
    /// <summary>
    /// Context help for the selected quoter name grid column of the quotation comparisons area.
    /// Title joins the target description and the element type description with a space and ends
    /// with a colon. Content is read from the resource file for the current UI culture, unless
    /// Culture has been set.
    /// </summary>
    public class QuotationComparisonsSelectedQuoterNameSavvyHelpItem : ISavvyHelpItem {
        #region Implementation of ISavvyHelpItem

        /// <summary>
        /// The target for this savvy help item.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsSelectedQuoterName;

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
        public string Content => QuotationComparisonsSavvyDescriptions.SelectedQuoter;

        /// <summary>
        /// The related help targets to show in the help window.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            // A new list is built on every read, so a caller that changes the result does not
            // affect later reads.
            get
            {
                // Holds every quotation comparisons target except this item's own. The returned
                // list keeps the order shown here.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonsLock,
                    SavvyHelpTarget.QuotationComparisonsName,
                    SavvyHelpTarget.QuotationComparisonsDescription,
                    SavvyHelpTarget.QuotationComparisonsNumberOfQuoters,
                    SavvyHelpTarget.QuotationComparisonsResourceCount,
                    SavvyHelpTarget.QuotationComparisonsSelectedQuoteTotal,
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
