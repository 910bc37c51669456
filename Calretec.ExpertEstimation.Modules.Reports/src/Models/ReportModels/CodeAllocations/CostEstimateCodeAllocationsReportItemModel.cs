/*
 * Adds the allocation code name, cost and income from a cost estimate allocation DTO to the shared
 * allocation report line. A report line DTO converts implicitly into this model: its common fields
 * go to the base constructor and its Allocation fills the three allocation properties.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    using System.Windows.Media;

    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;

    public sealed class CostEstimateCodeAllocationsReportItemModel : CodeAllocationReportItemModelBase
    {
        public CostEstimateCodeAllocationsReportItemModel(CostEstimateAllocationsDto allocation, string description, string formula, int lineNumber, decimal? quantity, string resource, string unit, bool isExcluded, bool isBold, bool isItalics, bool isUnderlined, Color? highlight)
            : base(description, formula, lineNumber, quantity, resource, unit, isExcluded, isBold, isItalics, isUnderlined, highlight)
        {
            // A null allocation still yields a usable line, because the base has already set the
            // common fields; Code, Cost and Income then stay null.
            if (allocation == null)
            {
                return;
            }

            this.Code = allocation.Name;
            this.Cost = allocation.Cost;
            this.Income = allocation.Income;
        }

        public string Code { get; }

        public decimal? Cost { get; }

        public decimal? Income { get; }

        /// <summary>
        /// The conversion reads the DTO's members directly, so converting a null DTO throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator CostEstimateCodeAllocationsReportItemModel(CostEstimateCodeAllocationsReportLineDto dto)
        {
            return new CostEstimateCodeAllocationsReportItemModel(dto.Allocation, dto.Description, dto.Formula, dto.LineNumber, dto.Quantity, dto.Resource, dto.Unit, dto.IsExcluded, dto.IsBold, dto.IsItalics, dto.IsUnderlined, dto.Highlight);
        }
    }
}
