/*
 * Caps a wanted line number at one past the current maximum: with a maximum of 5, 9 becomes 6
 * while 3 stays 3, and with no items any number above 0 becomes 1.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class CostScheduleAggregateExtensions
    {
        public static int EnsureLineNumberWillNotLeaveAGap(this IEnumerable<ICostScheduleItem> items, int desiredLineNumber)
        {
            int maximumLineNumber = items.Any() ? items.Max(i => i.LineNumber) : 0;

            if (desiredLineNumber > maximumLineNumber)
            {
                return maximumLineNumber + 1;
            }

            return desiredLineNumber;
        }
    }
}
