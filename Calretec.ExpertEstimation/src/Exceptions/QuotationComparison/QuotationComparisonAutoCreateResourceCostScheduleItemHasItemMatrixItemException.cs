using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    /// <summary>
    /// Represents an error that occurs when a Quotation Comparison item's Cost Schedule Item already has a Matrix Item.
    /// </summary>
    public class QuotationComparisonAutoCreateResourceCostScheduleItemHasItemMatrixItemException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Cannot auto-create a resource for Direct Cost Schedule Item Line Number {0} which has a Matrix Item assigned.";

        /// <summary>
        /// Has no direct/overhead flag, because this case is reported only for Direct Cost items.
        /// </summary>
        public QuotationComparisonAutoCreateResourceCostScheduleItemHasItemMatrixItemException(int itemLineNumber)
            : base(MessageTemplate.FormatWith(itemLineNumber))
        {
        }
    }
}
