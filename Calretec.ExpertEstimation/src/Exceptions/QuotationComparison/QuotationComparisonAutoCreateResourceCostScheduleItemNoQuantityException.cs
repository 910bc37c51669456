using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    /// <summary>
    /// Represents an error that occurs when a Quotation Comparison item's Cost Schedule Item has no Quantity.
    /// </summary>
    public class QuotationComparisonAutoCreateResourceCostScheduleItemNoQuantityException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Cannot auto-create a resource for {0} Cost Schedule Item Line Number {1} which has no Quantity.";

        /// <summary>
        /// The flag picks the wording: true gives "Direct" and false gives "Overhead".
        /// </summary>
        public QuotationComparisonAutoCreateResourceCostScheduleItemNoQuantityException(int itemLineNumber, bool isDirectCostItem)
            : base(MessageTemplate.FormatWith(isDirectCostItem ? "Direct" : "Overhead", itemLineNumber))
        {
        }
    }
}
