/*
 * Holds a resource code allocations report's lines as an array in the order given. Unlike the
 * other allocation report models, it does not sort by LineNumber.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    public sealed class ResourceCodeAllocationsReportModel
    {
        public ResourceCodeAllocationsReportModel(IEnumerable<ResourceCodeAllocationsReportItemModel> items)
        {
            Items = items.ToArray();
        }

        public IReadOnlyCollection<ResourceCodeAllocationsReportItemModel> Items { get; }
    }
}
