/*
 * Report line for a group resource in the code allocations report, created from its line DTO
 * through the implicit conversion. The constructor gives the shared base an empty formula and line
 * number 0, and passes the resource name as the resource and the base quantity as the quantity. It
 * keeps the resource-specific rates, usage, allocated code, resource type and the converted cost
 * estimate allocations itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    public sealed class GroupResourceCodeAllocationsReportItemModel : CodeAllocationReportItemModelBase
    {
        public GroupResourceCodeAllocationsReportItemModel(
            string name,
            string description,
            string typeCategory,
            decimal? baseRate,
            decimal? calculatedRate,
            string unit,
            decimal? baseQuantity,
            decimal? useInProject,
            decimal? valueInProject,
            string allocatedCode,
            ResourceType resourceType,
            IReadOnlyCollection<CostEstimateCodeAllocationsReportItemModel> costEstimateAllocations,
            bool isExcluded,
            bool isBold,
            bool isItalics,
            bool isUnderlined,
            Color? highlight)
            : base(description, string.Empty, 0, baseQuantity, name, unit, isExcluded, isBold, isItalics, isUnderlined, highlight)
        {
            CostEstimateAllocations = costEstimateAllocations;

            TypeCategory = typeCategory;
            BaseRate = baseRate;
            CalculatedRate = calculatedRate;
            // A null usage or value is stored as 0, so a null useInProject reads back as 0.
            // BaseRate and CalculatedRate stay nullable.
            UseInProject = useInProject.GetValueOrDefault();
            ValueInProject = valueInProject.GetValueOrDefault();
            AllocatedCode = allocatedCode;
            ResourceType = resourceType;
        }

        public IReadOnlyCollection<CostEstimateCodeAllocationsReportItemModel> CostEstimateAllocations { get; }

        public string TypeCategory { get; }

        public decimal? BaseRate { get; }

        public decimal? CalculatedRate { get; }

        public decimal UseInProject { get; }

        public decimal ValueInProject { get; }

        public string AllocatedCode { get; }

        public ResourceType ResourceType { get; }

        public static implicit operator GroupResourceCodeAllocationsReportItemModel(GroupResourceCodeAllocationsReportLineDto dto)
        {
            // Each cost estimate allocation DTO is converted into its report model and collected
            // into an array before the constructor runs. A null dto throws NullReferenceException
            // on the first member read.
            return new GroupResourceCodeAllocationsReportItemModel(
                dto.Name,
                dto.Description,
                dto.TypeCategory,
                dto.BaseRate,
                dto.CalculatedRate,
                dto.Unit,
                dto.BaseQuantity,
                dto.UseInProject,
                dto.ValueInProject,
                dto.AllocatedCode,
                dto.ResourceType,
                dto.CostEstimateAllocations
                    .Select(costEstimate => (CostEstimateCodeAllocationsReportItemModel)costEstimate)
                    .ToArray(),
                dto.IsExcluded,
                dto.IsBold,
                dto.IsItalics,
                dto.IsUnderlined,
                dto.Highlight);
        }
    }
}
