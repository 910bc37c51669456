/*
 * Report line for a single resource in the code allocations report, built by FromDto rather than
 * by an implicit conversion. FromDto picks the description through GetDescription and maps the
 * DTO's CodeAllocation to AllocatedCode. The constructor gives the base an empty formula, line
 * number 0, no quantity, no exclusion, no text formatting and no highlight.
 */
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    public sealed class ResourceCodeAllocationsReportItemModel : CodeAllocationReportItemModelBase
    {
        public ResourceCodeAllocationsReportItemModel(
            string name,
            string description,
            string typeCategory,
            decimal? baseRate,
            decimal? calculatedRate,
            string unit,
            decimal? useInProject,
            decimal? valueInProject,
            string allocatedCode,
            ResourceType resourceType)
            : base(description, string.Empty, 0, null, name, unit, false, false, false, false, null)
        {
            TypeCategory = typeCategory;
            BaseRate = baseRate;
            CalculatedRate = calculatedRate;
            // A null usage or value is stored as 0.
            UseInProject = useInProject.GetValueOrDefault();
            ValueInProject = valueInProject.GetValueOrDefault();
            AllocatedCode = allocatedCode;
            ResourceType = resourceType;
        }

        public string TypeCategory { get; }

        public decimal? BaseRate { get; }

        public decimal? CalculatedRate { get; }

        public decimal UseInProject { get; }

        public decimal ValueInProject { get; }

        public string AllocatedCode { get; }

        public ResourceType ResourceType { get; }

        public static ResourceCodeAllocationsReportItemModel FromDto(
            ResourceCodeAllocationsReportLineDto dto, bool substituteLineResourceDescription)
        {
            return new ResourceCodeAllocationsReportItemModel(
                dto.Name,
                GetDescription(dto, substituteLineResourceDescription),
                dto.TypeCategory,
                dto.BaseRate,
                dto.CalculatedRate,
                dto.Unit,
                dto.UseInProject,
                dto.ValueInProject,
                dto.CodeAllocation,
                dto.ResourceType);
        }

        /// <summary>
        /// With the flag set, a description that is null, empty or whitespace is replaced by the
        /// name. Name "Excavator" with Description "  " yields "Excavator", while the same DTO
        /// without the flag keeps "  ".
        /// </summary>
        private static string GetDescription(ResourceCodeAllocationsReportLineDto dto, bool substituteLineResourceDescription)
        {
            if (substituteLineResourceDescription
                && string.IsNullOrWhiteSpace(dto.Description))
            {
                return dto.Name;
            }

            return dto.Description;
        }
    }
}
