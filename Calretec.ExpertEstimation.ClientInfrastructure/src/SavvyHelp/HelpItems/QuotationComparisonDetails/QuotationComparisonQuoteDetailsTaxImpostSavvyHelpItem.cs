/*
 * Supplies the help entry for the tax impost grid column of the quotation comparison quote details
 * window. Its members return constants or values derived from them: the body text from the area's
 * shared descriptions class, a title built from the descriptions of target and element type, and a
 * list of related targets for cross-linking. It shares its area, element type and help page with
 * the Total and Unit column items of this area. Its related-target list uses the same ordering as
 * theirs, so a new column must be added to each list to appear as a related link from every item.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.QuotationComparisonDetails
{
    public class QuotationComparisonQuoteDetailsTaxImpostSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return QuotationComparisonQuoteDetailsSavvyDescriptions.TaxImpost; }
        }

        public SavvyHelpTarget Target
        {
            get { return SavvyHelpTarget.QuotationComparisonQuoteDetailsTaxImpost; }
        }

        public SavvyHelpElementType ElementType
        {
            // Marks the entry as a grid column rather than a field or window. Title also reads its
            // description to form the title's second word.
            get { return SavvyHelpElementType.GridColumn; }
        }

        public SavvyHelpArea Area
        {
            get { return SavvyHelpArea.QuotationComparisonQuoteDetails; }
        }

        public string Title
        {
            // With the descriptions filled in, the result reads as the column's description, a
            // space, the element type's description and a colon.
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Builds a fresh list on every read, so callers can modify the result without
                // affecting other callers. The order is fixed, TaxImpost itself is skipped, and
                // the window target comes last. The trailing comma after the last entry is allowed
                // by C# initializer syntax and adds no element.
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
        /// Same page as the other quote details items, so help from any column of this window opens
        /// one shared page.
        /// </summary>
        public string HelpFilePage { get; }  = "Quotation_Comparisons_-_Quotation.htm";
    }
}
