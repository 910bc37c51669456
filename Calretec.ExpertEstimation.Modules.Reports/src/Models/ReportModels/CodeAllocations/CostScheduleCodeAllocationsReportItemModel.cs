/*
 * Report line for a cost schedule code allocations report, built from a line DTO through the
 * implicit conversion at the end. The conversion maps each cost estimate allocation DTO to its
 * report model and passes everything else to the constructor. The constructor keeps the first
 * schedule allocation apart from the rest. The shared line fields and text formatting go to
 * CodeAllocationReportItemModelBase.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    public sealed class CostScheduleCodeAllocationsReportItemModel : CodeAllocationReportItemModelBase
    {
        public CostScheduleCodeAllocationsReportItemModel(
            IReadOnlyCollection<CostScheduleAllocationsByTypeDto> allocations,
            IReadOnlyCollection<CostEstimateCodeAllocationsReportItemModel> costEstimateAllocations,
            string description,
            decimal? estimatedRate,
            decimal? estimatedTotal,
            string formula,
            string itemNumber,
            int lineNumber,
            decimal? quantity,
            string resource,
            decimal? sellTotal,
            string unit,
            bool isExcluded,
            bool isBold,
            bool isItalics,
            bool isUnderlined,
            Color? highlight)
            : base(description, formula, lineNumber, quantity, resource, unit, isExcluded, isBold, isItalics, isUnderlined, highlight)
        {
            CostEstimateAllocations = costEstimateAllocations;

            EstimatedRate = estimatedRate;
            EstimatedTotal = estimatedTotal;
            ItemNumber = itemNumber;
            SellTotal = sellTotal;

            // The first allocation becomes Allocation and the rest, in order, become
            // AdditionalAllocations, so three allocations give one Allocation and two additional
            // ones. If the collection is empty, both properties stay null rather than empty. A
            // null collection makes FirstOrDefault throw ArgumentNullException.
            var allocation = allocations.FirstOrDefault();
            if (allocation is not null)
            {
                Allocation = (CostScheduleCodeAllocationsReportAllocationModel)allocation;
                AdditionalAllocations = allocations
                    .Skip(1)
                    .Select(item => (CostScheduleCodeAllocationsReportAllocationModel)item)
                    .ToArray();
            }
        }

        public CostScheduleCodeAllocationsReportAllocationModel Allocation { get; }

        public IReadOnlyCollection<CostScheduleCodeAllocationsReportAllocationModel> AdditionalAllocations { get; }

        public IReadOnlyCollection<CostEstimateCodeAllocationsReportItemModel> CostEstimateAllocations { get; }

        public decimal? EstimatedRate { get; }

        public decimal? EstimatedTotal { get; }

        public string ItemNumber { get; }

        public decimal? SellTotal { get; }

        public static implicit operator CostScheduleCodeAllocationsReportItemModel(CostScheduleCodeAllocationsReportLineDto dto)
        {
            // Cost estimate allocations are converted into an array here. Schedule allocations are
            // passed on as DTOs for the constructor to cast. A null dto throws
            // NullReferenceException on the first member read.
            return new CostScheduleCodeAllocationsReportItemModel(
                dto.Allocations,
                dto.CostEstimateAllocations
                    .Select(costEstimate => (CostEstimateCodeAllocationsReportItemModel)costEstimate)
                    .ToArray(),
                dto.Description,
                dto.EstimatedRate,
                dto.EstimatedTotal,
                dto.Formula,
                dto.ItemNumber,
                dto.LineNumber,
                dto.Quantity,
                dto.Resource,
                dto.SellTotal,
                dto.Unit,
                dto.IsExcluded,
                dto.IsBold,
                dto.IsItalics,
                dto.IsUnderlined,
                (Color?)dto.Highlight);
        }
    }
}
