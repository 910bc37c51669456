/*
 * Adds up the estimated totals of direct cost items whose value in a named user column matches a
 * pattern. It can only be used inside an overhead schedule item cost estimate. It looks up the
 * data for that column by its name. It then filters that data by the match criteria and sums the
 * item totals. An unknown column does not stop the calculation: it gives 0 and records a project
 * message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.Helpers;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostEstimate;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class GetDirectCostSumUserDefFunction
    {
        [Description("Returns the sum of Direct Cost Schedule item totals where the specified user column matches the criteria")]
        [AvailableOnlyInOverheadScheduleItemCostEstimate]
        [FunctionAvailableInCostEstimate]
        public static decimal Function(CostEstimateLineCalculationContext context, [Description("The user column reference, in double inverted commas")] StringConstantReference columnReference, [Description("The match criteria (with or without a wild card of *), in double inverted commas")] StringConstantReference columnValue)
        {
            if (!(context.ParentContext is IOverheadScheduleCostEstimateCalculationContext))
            {
                throw new ParserException("The GetDirectCostSumUserDef function is not available in this context");
            }

            // The type test above guarantees this cast succeeds.
            var overheadContext = (IOverheadScheduleCostEstimateCalculationContext)context.ParentContext;

            // The column reference is used as the lookup key exactly as written, and the data
            // found maps item ids to each item's column value and estimated total.
            if (!overheadContext.DirectCostItemData.TryGetValue(columnReference.StringConstant, out IReadOnlyDictionary<Guid, DirectCostItemColumnData> columnData))
            {
                //Columns with no data will not be present in the calculation data - message instead of error
                context.ParentContext.AddProjectMessage(new OverheadCostEstimateReferencesMissingDirectCostUserColumnProjectMessage(context.ParentContext.ProjectMessageSource, context.ParentContext.ViewTarget, columnReference.StringConstant, context.ParentContext.ContextId, context.LineNumber));
                // Returning 0 lets the rest of the formula keep evaluating while the message flags
                // the missing column for this line.
                return 0;
            }

            // Unlike the resource functions, the criteria string is not checked for being blank
            // before the matcher is built.
            var columnValueMatcher = WildcardMatch.CreateCaseSensitiveMatcher(columnValue.StringConstant);
            // Example: with column values "A1" at 100, "A2" at 50 and "B1" at 30, criteria "A*"
            // gives 150.
            return columnData.Values.Where(data => columnValueMatcher.IsMatch(data.ColumnValue)).Sum(data => data.EstimatedTotal);
        }
    }
}
