/*
 * Helpers over cost schedule items that look items up by line number, clamp a requested line
 * number to a usable range, and pick the quantity used in calculations.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Exceptions;
    using Calretec.ExpertEstimation.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class CostScheduleItemExtensions
    {
        /// <summary>
        /// Gets the parent id for the item at the insertAtLineNumber, where the new item should be inserted before.
        /// </summary>
        public static Guid GetInsertLineParentId(this IEnumerable<ICostScheduleItem> items, int insertAtLineNumber)
        {
            // A line number that matches no item gives Guid.Empty, which is also the result when
            // the matching item's own ParentId is empty.
            return items.FirstOrDefault(i => i.LineNumber == insertAtLineNumber)?.ParentId ?? Guid.Empty;
        }

        public static Guid GetLineIdByLineNumber(this IEnumerable<ICostScheduleItem> items, int lineNumber)
        {
            // Gives Guid.Empty when no item has that line number; if several items share it, the
            // first in sequence order wins.
            return items.FirstOrDefault(i => i.LineNumber == lineNumber)?.Id ?? Guid.Empty;
        }

        public static int ResolveValidTargetLineNumber(this IEnumerable<ICostScheduleItem> items, int targetLineNumber)
        {
            // Clamps the target to the range 1 through one past the highest line, so a target can
            // append at the end. With lines up to 10, 15 gives 11, -2 gives 1 and 4 stays 4. With
            // no items the result is always 1.
            int maximumLineNumber = items.Any() ? items.Max(i => i.LineNumber) : 0;

            if (targetLineNumber > maximumLineNumber)
            {
                return maximumLineNumber + 1;
            }

            if (targetLineNumber < 1)
            {
                return 1;
            }

            return targetLineNumber;
        }

        /// <summary>
        /// Returns EstimatedQuantity, if not null. Otherwise, falls back to Quantity. Throws exception if both are null.
        /// </summary>
        public static decimal GetQuantityForCalculations(this ICostScheduleItem item)
        {
            if (item.EstimatedQuantity != null)
            {
                return item.EstimatedQuantity.Value;
            }

            if (item.Quantity != null)
            {
                return item.Quantity.Value;
            }

            // Any item that is not an IDirectCostScheduleItem is labelled Overhead in the message.
            string odType = item is IDirectCostScheduleItem ? "Direct" : "Overhead";
            throw new ExpertEstimationException($"{odType} Cost Schedule Item Line Number {item.LineNumber} does not have a Quantity or Estimated Quantity and cannot be used in calculations.");
        }
    }
}
