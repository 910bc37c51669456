/*
 * Totals submission schedule items per resource type, skipping text-only and summation items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Report.Extensions
{
    using Calretec.ExpertEstimation.Constants;
    using Calretec.ExpertEstimation.Dtos.Reports;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;

    public static class SubmissionScheduleReportExtensions
    {
        public static IDictionary<ResourceType, decimal> CreateResourceTypeTotals(
            this IEnumerable<SubmissionScheduleItemReportDto> collection,
            Func<SubmissionScheduleItemReportDto, IDictionary<ResourceType, decimal>> func)
        {
            var validItems = collection.Where(i => !i.IsTextOnly && !i.IsSummation).ToArray();
            

            // Every non-group resource type gets a key, and its total is zero when nothing
            // matches. A null dictionary from func counts as 0, so two items with Labour 10 and 5
            // give a Labour total of 15.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(t=> t, v=> validItems
                .Sum(i => func.Invoke(i)?.GetValueOrDefault(v) ?? 0));
        }
    }
}
