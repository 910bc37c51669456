using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    /// <summary>
    /// Represents an error that occurs when a Quotation Comparison item's Cost Schedule Item already has an Item Resource.
    /// </summary>
    public class QuotationComparisonAutoCreateResourceCostScheduleItemHasItemResourceException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Cannot auto-create a resource for {0} Cost Schedule Item Line Number {1} which has an Item Resource.";

        /// <summary>
        /// The flag picks the wording: true gives "Direct" and false gives "Overhead".
        /// </summary>
        public QuotationComparisonAutoCreateResourceCostScheduleItemHasItemResourceException(int itemLineNumber, bool isDirectCostItem)
            : base(MessageTemplate.FormatWith(isDirectCostItem ? "Direct" : "Overhead", itemLineNumber))
        {
        }
    }
}
