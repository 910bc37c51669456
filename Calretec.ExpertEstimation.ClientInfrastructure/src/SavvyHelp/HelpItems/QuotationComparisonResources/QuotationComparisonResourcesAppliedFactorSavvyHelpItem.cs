using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonResources {
    /// <summary>
    /// Context help for the applied factor grid column of the quotation comparison resources area.
    /// Its area, resource class and help page all differ from the quotation comparisons items. A
    /// change to one area's entries therefore does not carry over to the other. Content comes from
    /// the AppliedFactor entry and can be null if that entry is missing.
    /// </summary>
    public class QuotationComparisonResourcesAppliedFactorSavvyHelpItem : ISavvyHelpItem {
        #region Implementation of ISavvyHelpItem

        /// <summary>
        /// The target for this savvy help item.
        /// </summary>
        public SavvyHelpTarget Target => SavvyHelpTarget.QuotationComparisonResourcesAppliedFactor;

        /// <summary>
        /// The type of UI element this savvy help activates on.
        /// </summary>
        public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

        /// <summary>
        /// The application area this savvy help part applies to.
        /// </summary>
        public SavvyHelpArea Area => SavvyHelpArea.QuotationComparisonResources;

        /// <summary>
        /// The title of the currently shown help.
        /// </summary>
        public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

        /// <summary>
        /// The content of the currently shown help.
        /// </summary>
        public string Content => QuotationComparisonResourcesSavvyDescriptions.AppliedFactor;

        /// <summary>
        /// The related help targets to show in the help window.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            // A new list is built on each read, and its order matches the list below.
            get
            {
                // Holds the other quotation comparison resources targets, with the window last and
                // this item's own target left out.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.QuotationComparisonResourcesOrderNumber,
                    SavvyHelpTarget.QuotationComparisonResourcesResourceName,
                    SavvyHelpTarget.QuotationComparisonResourcesTypeCategory,
                    SavvyHelpTarget.QuotationComparisonResourcesDescription,
                    SavvyHelpTarget.QuotationComparisonResourcesUnit,
                    SavvyHelpTarget.QuotationComparisonResourcesBaseRate,
                    SavvyHelpTarget.QuotationComparisonResourcesTaxImpost,
                    SavvyHelpTarget.QuotationComparisonResourcesRateAdjustment,
                    SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantity,
                    SavvyHelpTarget.QuotationComparisonResourcesUseInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesCalculatedRate,
                    SavvyHelpTarget.QuotationComparisonResourcesValueInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesQuotedQuantityValueInProject,
                    SavvyHelpTarget.QuotationComparisonResourcesWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <summary>
        /// The html page name that contains the description for this help item.
        /// </summary>
        public string HelpFilePage => "Quotation_Comparisons_-_Resource.htm";

        #endregion Implementation of ISavvyHelpItem
    }
}
