/*
 * Supplies the help entry for the unit grid column of the quotation comparison quote details
 * window. The properties are computed from constants. Content reads the Unit text from the area's
 * shared descriptions class. Title joins the descriptions of the target and element type.
 * RelatedHelpTargets wraps a fixed list of neighbouring targets for cross-linking. The item
 * follows the same shape, page and target ordering as the other column items of this area, so
 * changes to the window's columns should be mirrored across all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsUnitSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return QuotationComparisonQuoteDetailsSavvyDescriptions.Unit; }
        }

        public SavvyHelpTarget Target
        {
            // Fixed target identifying the unit column. The item excludes this value from its own
            // related list.
            get { return SavvyHelpTarget.QuotationComparisonQuoteDetailsUnit; }
        }

        public SavvyHelpElementType ElementType
        {
            // Classifies the entry as a grid column. Its description becomes the second word of
            // Title.
            get { return SavvyHelpElementType.GridColumn; }
        }

        public SavvyHelpArea Area
        {
            get { return SavvyHelpArea.QuotationComparisonQuoteDetails; }
        }

        public string Title
        {
            // The result has the form of the target's description, a space, the element type's
            // description, then a colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Each read allocates a new list, so no caller shares or alters another's copy.
                // Entries run in the same order used by the other column items, with Unit omitted
                // and the window target last. The final entry's trailing comma is permitted in C#
                // collection initializers and creates no extra element.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsOrderNumber,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceName,
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsResourceDescription,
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
                    SavvyHelpTarget.QuotationComparisonQuoteDetailsWindow,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        /// <summary>
        /// Get-only with an initializer, so the page cannot change. It is the same page opened by
        /// the other quote details items.
        /// </summary>
        public string HelpFilePage { get; } = "Quotation_Comparisons_-_Quotation.htm";
    }
}
