/*
 * Exception for auto-creating a resource from a read-only cost schedule item. The flag picks
 * "Direct" when true and "Overhead" when false, so (12, false) reads "for Overhead Cost Schedule
 * Item Line Number 12".
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonAutoCreateResourceCostScheduleItemReadOnlyException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Cannot auto-create a resource for {0} Cost Schedule Item Line Number {1} which has read-only state.";

        public QuotationComparisonAutoCreateResourceCostScheduleItemReadOnlyException(int itemLineNumber, bool isDirectCostItem)
            : base(MessageTemplate.FormatWith(isDirectCostItem ? "Direct" : "Overhead", itemLineNumber))
        { }
    }
}
