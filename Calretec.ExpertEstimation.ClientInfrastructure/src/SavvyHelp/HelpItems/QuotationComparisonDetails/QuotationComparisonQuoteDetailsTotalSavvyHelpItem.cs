/*
 * Supplies the help entry for the total grid column of the quotation comparison quote details
 * window. Every property returns a constant or a value composed from constants, and nothing is
 * stored beyond the help page name. The body text comes from the CalculatedTotal description of
 * the area's shared descriptions class. The title combines the descriptions of the target and
 * element type. The related targets list the window's other columns plus the window itself. Area,
 * element type, page and list ordering match the tax impost and unit items of this area.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsTotalSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            // The description member read here is named CalculatedTotal, while the target below is
            // Total.
            get { return QuotationComparisonQuoteDetailsSavvyDescriptions.CalculatedTotal; }
        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonQuoteDetailsTotal; }
        }

        public SavvyHelpElementType ElementType
        {
            // GridColumn feeds both the element classification and the second part of Title.
            get { return SavvyHelpElementType.GridColumn; }
        }

        public SavvyHelpArea Area
        {
            get { return SavvyHelpArea.QuotationComparisonQuoteDetails; }
        }

        public string Title
        {
            // Both descriptions are resolved on each read, and nothing is cached, so the title
            // follows any change to those descriptions.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // A new list is created and projected on every access, and each target is wrapped
                // in a RelatedSavvyHelpTarget in initializer order. Total is omitted, TaxImpost is
                // included, and the window target closes the list. The trailing comma before the
                // closing brace is valid C# and does not add an entry.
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
        /// Read-only after construction, and the value matches the page used by the sibling column
        /// items and the window item.
        /// </summary>
        public string HelpFilePage { get; } = "Quotation_Comparisons_-_Quotation.htm";
    }
}
