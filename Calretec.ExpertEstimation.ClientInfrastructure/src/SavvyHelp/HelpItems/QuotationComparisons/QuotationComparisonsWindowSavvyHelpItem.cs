using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisons {
    /// <summary>
    /// Context help for the quotation comparisons window itself. This is why ElementType is Window
    /// rather than GridColumn, and why Title ends with the window description.
    /// </summary>
    public class QuotationComparisonsWindowSavvyHelpItem : ISavvyHelpItem {
        #region Implementation of ISavvyHelpItem

        /// <summary>
        /// The target for this savvy help item.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonsWindow;

        /// <summary>
        /// The type of UI element this savvy help activates on.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;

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
        public string Content => QuotationComparisonsSavvyDescriptions.Window;

        /// <summary>
        /// The related help targets to show in the help window.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            // A new list is built on each read, so callers never share one instance.
            get
            {
                // Holds every column target of the area, plus DragAndDrop, which lies outside the
                // quotation comparisons targets. The window's own target is left out.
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
                    SavvyHelpTarget.DragAndDrop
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
