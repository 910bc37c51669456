/*
 * Supplies the help entry for the quotation comparison quote details window as a whole rather than
 * for one of its columns. Like the column items of this area, its properties return constants or
 * values built from them, with body text from the area's shared descriptions class and a title
 * joined from the descriptions of the target and element type. Its related-target list gathers the
 * window's column targets in the same order the column items use, so it serves as an index of the
 * window's column help. It opens the same help page as those column items.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsWindowSavvyHelpItem : ISavvyHelpItem
    {
        #region Implementation of ISavvyHelpItem

        public string Content
        {
            // Reads the Window entry of the shared descriptions class, the same class the column
            // items of this area draw their text from.
            get { return QuotationComparisonQuoteDetailsSavvyDescriptions.Window; }

        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow; }
        }

        public SavvyHelpElementType ElementType
        {
            // Window here, unlike the GridColumn of the column items, changes the element-type
            // word that Title shows.
            get { return SavvyHelpElementType.Window; }
        }

        public SavvyHelpArea Area
        {
            get { return SavvyHelpArea.QuotationComparisonQuoteDetails; }
        }

        public string Title
        {
            // The title is composed from the target's description and the Window element type's
            // description, separated by a space and ending in a colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Recreated on every access, so a caller may modify the returned list freely. The
                // list runs through every column target referenced by the tax impost, total and
                // unit items, in their shared order, with TaxImpost placed after Factor and Total
                // after CalculatedRate, and it ends with the window target.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsOrderNumber,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceName,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceDescription,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsUnit,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsQuoteQuantity,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsRate,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsCurrencyCode,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsFactor,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsTaxImpost,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsQuotersFactor,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsQuoteQuantityFactor,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsFactoredQuantity,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsEffectiveFactor,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsRateAdjustment,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsCalculatedRate,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsTotal,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsPercentageAllocated,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentCostEstimateValue,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpTotal,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsIndependentRateAdjustment,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsRolledUpRate,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsComments,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsRateSource,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <summary>
        /// Fixed at construction, and it names the page that every quote details item in this area
        /// opens.
        /// </summary>
        public string HelpFilePage { get; } = "Quotation_Comparisons_-_Quotation.htm";

        #endregion
    }
}
