using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons {
    /// <summary>
    /// Context help for the selected quoter status grid column. It shares its area, element type
    /// and help page with the other quotation comparisons column items, so only Target, Content and
    /// the related list set it apart.
    /// </summary>
    public class QuotationComparisonsSelectedQuoterStatusSavvyHelpItem : ISavvyHelpItem {
        #region Implementation of ISavvyHelpItem

        /// <summary>
        /// The target for this savvy help item.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsSelectedQuoterStatus;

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
        public string Content => QuotationComparisonsSavvyDescriptions.SelectedQuoterStatus;

        /// <summary>
        /// The related help targets to show in the help window.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            // A fresh list is built on each read and nothing is cached, so a caller may change the
            // result without side effects.
            get
            {
                // Select and ToList keep sequence order, so the returned list follows the order of
                // the targets below.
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
