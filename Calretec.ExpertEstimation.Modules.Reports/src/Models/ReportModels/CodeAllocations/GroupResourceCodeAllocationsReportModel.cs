/*
 * Holds the group resource lines of a code allocations report as an array ordered by LineNumber.
 * OrderBy is stable, so equal line numbers keep their input order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    public sealed class GroupResourceCodeAllocationsReportModel
    {
        public GroupResourceCodeAllocationsReportModel(IEnumerable<GroupResourceCodeAllocationsReportItemModel> items)
        {
            Items = items
                .OrderBy(line => line.LineNumber)
                .ToArray();
        }

        public IReadOnlyCollection<GroupResourceCodeAllocationsReportItemModel> Items { get; }
    }
}
