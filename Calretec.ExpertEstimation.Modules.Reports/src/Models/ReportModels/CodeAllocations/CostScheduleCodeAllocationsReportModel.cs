/*
 * Holds the lines of a cost schedule code allocations report as an array sorted by LineNumber.
 * OrderBy is stable, so lines with equal numbers keep their input order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    public sealed class CostScheduleCodeAllocationsReportModel
    {
        public CostScheduleCodeAllocationsReportModel(IEnumerable<CostScheduleCodeAllocationsReportItemModel> items)
        {
            Items = items
                .OrderBy(line => line.LineNumber)
                .ToArray();
        }

        public IReadOnlyCollection<CostScheduleCodeAllocationsReportItemModel> Items { get; }
    }
}
